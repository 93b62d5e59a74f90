/*
 * Each physics step, steers the sibling vehicle toward the fixed world yaw in heading by adding a
 * proportional term to its steer input.
 */
using UnityEngine;

public class FollowHeading : MonoBehaviour {

    [Range(-180.0f,180.0f)]
    public float heading;

    EVP.VehicleController m_vehicle;

    void OnEnable ()
    {
        m_vehicle = GetComponent<EVP.VehicleController>();
    }

    void FixedUpdate ()
    {
        float angleError = Mathf.DeltaAngle(transform.eulerAngles.y, heading);
        // Error beyond maxSteerAngle saturates: 15 degrees off with a 30 degree maximum gives 0.5.
        float steerInput = Mathf.Clamp(angleError / m_vehicle.maxSteerAngle, -1.0f, 1.0f);

        m_vehicle.steerInput += steerInput;
    }
}
