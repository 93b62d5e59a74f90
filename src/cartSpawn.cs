/*
 * At startup, rolls once against chance and on success instantiates Cart at this object's position
 * plus offset, logging any exception.
 */
using UnityEngine;

public class cartSpawn : MonoBehaviour {

    public GameObject Cart;
    public Vector3 offset;
    Transform spawnPoint;
    [Range(0, 100)]
    public float chance = 0.5f;

	// Use this for initialization
	void Start () {
        // The int Range returns 0 to 99, so chance reads as a percent: 0.5 passes only on a roll
        // of 0, 1 in 100.
        if (Random.Range(0,100) < chance)
        {
            Spawn(new Vector3(transform.position.x + offset.x, transform.position.y + offset.y, transform.position.z + offset.z));
        }
    }
	
    public void Spawn(Vector3 position)
    {
        try
        {
            Instantiate(Cart, position, Quaternion.identity);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(gameObject.transform.parent.gameObject.name);
        }
    }
}
