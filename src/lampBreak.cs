/*
 * At Start, turns this object's Light off with a one-in-five chance and on otherwise.
 */
using UnityEngine;

public class lampBreak : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The integer overload of Range excludes its maximum, so chance is 0 to 4.
        int chance = Random.Range(0, 5);

        if (chance == 1)
            gameObject.GetComponent<Light>().enabled = false;
        else
            gameObject.GetComponent<Light>().enabled = true;
    }
}
