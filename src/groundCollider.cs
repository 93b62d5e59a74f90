using UnityEngine;

public class groundCollider : MonoBehaviour {

    public Transform player;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Follows the player on x and z while keeping its own height.
        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
	}
}
