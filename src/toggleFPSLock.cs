/*
 * Caps the frame rate at 60 on Start. J sets the target to 300 when it is 60, and back to 60 for
 * any other value.
 */
using UnityEngine;

public class toggleFPSLock : MonoBehaviour {

	void Start () {
	    
        Application.targetFrameRate = 60;
	}
	
	void Update () {
	
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (Application.targetFrameRate == 60)
            {
                Application.targetFrameRate = 300;
            }
            else
            {
                Application.targetFrameRate = 60;
            }
        }
	}
}
