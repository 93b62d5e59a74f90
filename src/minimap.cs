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
            // Toggling both swaps big and small maps if exactly one starts active.
            mapBig.SetActive(!mapBig.active);
            mapSmall.SetActive(!mapSmall.active);
        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            // Zoom has no limits; the size can drop to zero or below.
            cam.orthographicSize -= 6;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            cam.orthographicSize += 6;
        }
	}
}
