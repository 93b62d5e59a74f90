using UnityEngine;
using UnityEngine.UI;

public class timeScaleDebug : MonoBehaviour {

    public Text timeScaleText;
    public Text tilesText;

    GameObject[] GOs;

    int amount = 0;

	// Use this for initialization
	void Start () {
        // Resetting to 1 at Start clears any time scale left over from an earlier scene.
        Time.timeScale = 1.0f;
        timeScaleText.text = "\n\n\n<b>Timescale = " + Time.timeScale + "</b>";
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.K))
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                Time.timeScale += 0.5f;
                timeScaleText.text = "\n\n\n<b>Timescale = " + Time.timeScale + "</b>";
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                Time.timeScale -= 0.5f;
                timeScaleText.text = "\n\n\n<b>Timescale = " + Time.timeScale + "</b>";
            }
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            // Counts only active objects with the tag, searched across the whole scene on each
            // press.
            GOs = GameObject.FindGameObjectsWithTag("floor");
            amount = GOs.Length;

            amount = amount - 15;

            tilesText.text = "\n\n\n\n\n<b>Tile count = " + amount + "</b>";
        }

	}
}
