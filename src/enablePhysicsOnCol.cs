/*
 * Any object tagged Physics or Portable that enters this trigger gets a Rigidbody, so physics
 * starts acting on it.
 */
using UnityEngine;

public class enablePhysicsOnCol : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider col){
		if (MultiTagsHelperMethods.HasTag(col.gameObject, "Physics") || MultiTagsHelperMethods.HasTag(col.gameObject, "Portable")){
			col.gameObject.AddComponent<Rigidbody>();
		}
	}
}
