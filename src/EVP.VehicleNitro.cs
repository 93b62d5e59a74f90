/*
 * Pushes the attached Rigidbody forward along its own facing while its speed is under maxVelocity:
 * held key gives steady acceleration each physics step, and one press gives an instant velocity
 * change.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour {

	public enum Mode { Acceleration, Impulse }
	public Mode mode;
	Rigidbody m_rigidbody;

	// PUBLIC
	public float value = 10.0f;
	public float maxVelocity = 50.0f;
	public KeyCode key = KeyCode.N;

	void OnEnable ()
	{
		m_rigidbody = GetComponent<Rigidbody>();
	}
	
	void Update ()
	{
		// Key-down edges are per frame, so the one-shot impulse is read in Update rather than in
		// FixedUpdate.
		if (mode == Mode.Impulse && Input.GetKeyDown(key))
		{
            if (m_rigidbody.velocity.magnitude < maxVelocity)
            {
                m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.VelocityChange);
            }
		}
	}

	void FixedUpdate ()
	{
		if (mode == Mode.Acceleration && Input.GetKey(key))
		{
            if (m_rigidbody.velocity.magnitude < maxVelocity)
            {
                m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);
            }
		}
	}
}
