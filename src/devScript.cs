/*
 * Developer hotkeys set huge HP, spawn or clear staff, force death, show the staff count and
 * player position, toggle a debug camera and drop a cart. References are cached from globalVars in
 * Start, so those globals must already be set when this Start runs.
 */
using UnityEngine;

public class devScript : MonoBehaviour {
	infotext ITS;
	PlayerHP PHP;
	playerStats PS;
	Transform player;
	GameObject staff;
	public GameObject cart;
	public GameObject debugCam;

	// Use this for initialization
	void Start () {
		ITS = globalVars.ITS;
		PHP = globalVars.PHP;
		PS = globalVars.PS;
		player = globalVars.PLY.transform;
		staff = globalVars.SS.staff;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("1")){
			PHP.HP = 1000000;
		}		
		if (Input.GetKeyDown("2")){
			Instantiate(staff, new Vector3(player.localPosition.x,player.localPosition.y+0.5f,player.localPosition.z-10f),Quaternion.identity);
		}
		if (Input.GetKeyDown("3")){
			var Staffs = GameObject.FindObjectsOfType<StaffAI>();
			foreach (var staffs in Staffs){
				// Keeps only the object named exactly "Staff"; copies spawned with key 2 get a
				// "(Clone)" suffix and are destroyed.
				if (staffs.gameObject.name != "Staff"){
					Destroy(staffs.gameObject);
				}
			}
		}

		if (Input.GetKeyDown("4")){
			PS.Die(" because you used a dev command lol. go kill ursefl");
		}

		if (Input.GetKeyDown("6")){
			var StaffList = GameObject.FindGameObjectsWithTag("Staff");
			int count0 = StaffList.Length;
			//Subtract one to exclude the original "Staff"
			count0 -= 1;

			// Floors to whole units, so an x of -2.3 shows as -3.
			int X = Mathf.FloorToInt(player.position.x);
			int Z = Mathf.FloorToInt(player.position.z);

			ITS.Show(0, "Staff count: " + count0.ToString() + " Player world coordinates: "
				+ "X = " + X + " Z = " + Z,1,false,false,null);
		}

		if (Input.GetKeyDown("7")){
			debugCam.SetActive(!debugCam.active);
		}


		if (Input.GetKeyDown("8")){
			Instantiate(cart, new Vector3(player.position.x,20,player.position.z),Quaternion.identity);
		}
	}
}
