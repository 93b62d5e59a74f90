/*
 * Places two hallway copies at Start, at z = currentZ and z = currentZ + 10. currentZ advances by
 * 10 per copy, and lastGO holds the newest one.
 */
using UnityEngine;

public class mainSpawner : MonoBehaviour {

    public GameObject hallway;
    public int currentZ;
    public GameObject lastGO;

	// Use this for initialization
	void Start () {
        Gen();
        Gen();

    }

    void Gen()
    {
        lastGO = Instantiate(hallway, new Vector3(0, 0, currentZ), Quaternion.identity) as GameObject;
        currentZ += 10;
    }
}
