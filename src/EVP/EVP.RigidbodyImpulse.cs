/*
 * On each press of key, adds an instant velocity change of velocity units along direction to the
 * required Rigidbody.
 */
using UnityEngine;

namespace EVP
{
	[RequireComponent(typeof(Rigidbody))]
	public class RigidbodyImpulse : MonoBehaviour {
	
		Rigidbody m_rigidbody;

		// PUBLIC
		public float velocity = 6.0f;
		public Vector3 direction = Vector3.up;
		public KeyCode key = KeyCode.E;
		
		void OnEnable ()
		{
			m_rigidbody = GetComponent<Rigidbody>();
		}
		
		void Update ()
		{
			if (Input.GetKeyDown(key))
			{
				// Normalizing makes the length of direction irrelevant; a zero vector gives no
				// push.
				m_rigidbody.AddForce(direction.normalized * velocity, ForceMode.VelocityChange);
			}
		}
	}
}
