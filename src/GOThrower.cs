/*
 * While Left Control is held, each left-click spawns a copy of GO at this transform's position
 * with no rotation, adds a Rigidbody to it and pushes it along this transform's forward axis with
 * throwThrust.
 */
using UnityEngine;

public class GOThrower : MonoBehaviour {

    public GameObject GO;
    public float throwThrust;

    Vector3 fwd;

	void Start()
    {
	
	}
	
	void Update()
    {
        fwd = transform.TransformDirection(Vector3.forward);
	    
        if (Input.GetKey(KeyCode.LeftControl))
        {
            if (Input.GetMouseButtonDown(0))
            {
                GameObject thrown = Instantiate(GO, transform.position, Quaternion.identity) as GameObject;
                Rigidbody rb = thrown.AddComponent<Rigidbody>();
                rb.AddForce(fwd * throwThrust);
            }
        }
	}
}
