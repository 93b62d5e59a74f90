/*
 * M swaps which of the two map objects is active, and the scroll wheel zooms the orthographic
 * camera in or out in steps of 6.
 */
using UnityEngine;

public class minimap : MonoBehaviour {

    public GameObject mapBig;
    public GameObject mapSmall;

    public Camera cam;
	
	void Start () {
	    
	}
	
	void Update () {
	    
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Each object toggles on its own, so the two only swap places if exactly one of them
            // starts active.
            mapBig.SetActive(!mapBig.active);
            mapSmall.SetActive(!mapSmall.active);
        }

        // Zooming in stops before the size would drop to zero or below.
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && cam.orthographicSize > 6)
        {
            cam.orthographicSize -= 6;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            cam.orthographicSize += 6;
        }
	}
}
