using UnityEngine;
using UnityEngine.UI;

public class systemInfoText : MonoBehaviour {

    public Text text;

    // Use this for initialization
    void Start () {
        // Set once at start, e.g. "CPU: 8x <type>, GPU: <name>".
        text.text = "CPU: " + SystemInfo.processorCount + "x " + SystemInfo.processorType + ", GPU: " + SystemInfo.graphicsDeviceName;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
