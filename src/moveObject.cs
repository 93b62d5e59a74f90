/*
 * Lets the player pick up, drop and throw objects tagged Portable. A right click casts a ray
 * forward. A hit object becomes a kinematic child of holdingParent, its colliders become triggers
 * and it gets a collisionCheck, whose canBeDropped must be true before a right-click drop or a
 * middle-click throw. Releasing it reparents it to portableParent, restores its physics and mass
 * from portableStats and lets pickup happen again 0.3 seconds later.
 */
using UnityEngine;

public class moveObject : MonoBehaviour {

	float throwThrust;
	public float thrust = 5000;

	GameObject GO;

	public Transform portableParent;
	public Transform holdingParent;

	public playerStats PS;
	
	public sprintTimer ST;

	public float rayMaxLength;
	public LayerMask mask;

	public collisionCheck CC;

	public AudioSource AS;
	public AudioClip errorSound;


	public bool holding;
	bool locked;

	portableStats PS2;

	Vector3 fwd;
	public Vector3 boxExtents;
	Rigidbody GORB;

	Collider[] colliders;
	Vector3 center;
	Ray ray;
	RaycastHit hit;


	void Update () {
		fwd = transform.TransformDirection(Vector3.forward);
		ray = new Ray (transform.position, fwd);

		if (Input.GetMouseButtonDown(1)){
			// The drop runs before the pickup check in the same click, and locked stays true until
			// Unlock fires, so that click cannot pick the object up again.
			if (holding){
				if (CC.canBeDropped){
					GO.transform.SetParent(portableParent);

				GORB.isKinematic = false;
				GORB.mass = PS2.mass;
				Collider[] cols = GO.GetComponentsInChildren<Collider>();
				foreach (Collider col in cols){
					// Colliders tagged IgnorePickup stay triggers after a drop.
					if (!MultiTagsHelperMethods.HasTag(col.gameObject,"IgnorePickup")){
					col.isTrigger = false;
					}
				}
					Destroy(GO.GetComponent<collisionCheck>());
					
					// When the colliders sit on children, the root collider is made a trigger
					// again, while the child colliders stay solid.
					if (PS2.collidersAreChildren){
						GO.GetComponent<Collider>().isTrigger = true;
					}
					holding = false;
					globalVars.isHolding = holding;
					
					if (MultiTagsHelperMethods.HasTag(GO,"PowerGO")){
						GO.GetComponent<powerCheckOnly>().PowerCheck();
					}
					
					Invoke ("Unlock", 0.3f);
				}
				else{
					AS.PlayOneShot(errorSound,1);
				}
			}
			
			if (!locked){
				// Trigger colliders are hit too, so objects whose colliders are triggers can still
				// be picked up.
				if (Physics.Raycast(ray, out hit, rayMaxLength,mask, QueryTriggerInteraction.Collide)){
					if (MultiTagsHelperMethods.HasTag(hit.collider.gameObject,"Portable")){
						holding = true;
						locked = true;
						globalVars.isHolding = holding;
						GO = hit.collider.gameObject;
						//We need a Rigidbody to enable physics for every object BUT
						//I don't want to have the object floating in the air right now 
						//so we parent it and use Rigidbody as "kinematic" so it doesn't fall.
						//once we drop it, we set it to "non-kinematic" so it falls down
						
						if (GO.GetComponent("Rigidbody") != null){
						GORB = GO.GetComponent<Rigidbody>();
						}
						else {
						GORB = GO.AddComponent<Rigidbody>();
						}
						
						if (GO.GetComponent("collisionSounds") == null){
						GO.AddComponent<collisionSounds>();
						}
						
						GORB.isKinematic = true;

						PS2 = GO.GetComponent<portableStats>();

						GO.transform.SetParent (holdingParent);
						
						// Places the object straight ahead of holdingParent, holdDistance units
						// along its local z.
						GO.transform.localPosition = new Vector3 (0,0, PS2.holdDistance);

						Collider[] cols = GO.GetComponentsInChildren<Collider>();
						foreach (Collider col in cols){
							// While the object is held, all its colliders are triggers; the added
							// collisionCheck's canBeDropped then decides whether it may be
							// released.
							col.isTrigger = true;
						}
						
						CC = GO.AddComponent<collisionCheck>();
						CheckColliders(); // check currently intersecting objects
						PS.ChangeEnergy (-0.2f);
					}
				}
			}
		}

		if(Input.GetMouseButtonDown (2) && holding){
			if (CC.canBeDropped){
				GO.transform.SetParent(portableParent);
				GORB.isKinematic = false;
				GORB.mass = PS2.mass;
				// With thrust 5000 and moveSpeedMultiplier 2, the force is 5000 / 2 * 4 = 10000
				// along the view direction.
				throwThrust = thrust / PS2.moveSpeedMultiplier *4;
				GORB.AddForce (fwd*throwThrust);
				Collider[] cols = GO.GetComponentsInChildren<Collider>();
				foreach (Collider col in cols){
					col.isTrigger = false;
				}
				Destroy(GO.GetComponent<collisionCheck>());
				holding = false;
				globalVars.isHolding = holding;
				if (MultiTagsHelperMethods.HasTag(GO,"PowerGO")){
						GO.GetComponent<powerCheckOnly>().PowerCheck();
				}
				
				if (PS2.collidersAreChildren){
						GO.GetComponent<Collider>().isTrigger = true;
				}
				Invoke ("Unlock", 0.3f);
			}
			else{
				AS.PlayOneShot(errorSound,1);
			}
		}

		if (holding){
			if (MultiTagsHelperMethods.HasTag(GO,"PowerGO")){
				GO.GetComponent<powerCheckOnly>().ActualPowerCheck();
			}
		}
		
	}

	public void Unlock (){
		locked = false;
	}

	public void CheckColliders () {
		center = GO.transform.position; // The position will be the center of the box
	
		// Looks in a box with half-size boxExtents around the held object; any other Portable or
		// Physics object there without a Rigidbody gets one, so physics acts on it.
		colliders = Physics.OverlapBox(center, boxExtents);
		foreach (Collider col in colliders ){
			// Portable or Physics tagged objects other than GO get a Rigidbody unless they have one.
			if (col.gameObject != GO &&
			 (MultiTagsHelperMethods.HasTag(col.gameObject, "Portable")||
			 MultiTagsHelperMethods.HasTag(col.gameObject, "Physics")) &&
			 col.gameObject.GetComponent<Rigidbody>() == null){
				col.gameObject.AddComponent<Rigidbody>();
			}
		}
}
}
