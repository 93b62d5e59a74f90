/*
 * L toggles this object's Light component on and off.
 */
using UnityEngine;

public class phoneLight : MonoBehaviour {

	
	void Update () {
	    
        if (Input.GetKeyDown(KeyCode.L))
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
        }
	}
}
