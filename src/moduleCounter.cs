/*
 * Times a level-generation run: Start activates the first node and records real start time,
 * Progress widens a bar by tile count, and Finish stops time, stores elapsed seconds and shows
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class moduleCounter : MonoBehaviour {

    public Text status;
    public RectTransform prBar;
    public GameObject firstNode;
    public float beginTime, endTime, delta;
    bool setBar;

	// Use this for initialization
	void Start () {
        firstNode.SetActive(true);
        beginTime = Time.realtimeSinceStartup;        
	}

    public void Progress(int p)
    {
        // 0.4 units per tile, so 2000 tiles gives 800, the full width Update pins once finished.
        prBar.sizeDelta = new Vector2(p * 0.4f, 20);
    }

    public void Finish()
    {
        setBar = true;
        Time.timeScale = 0;
        // realtimeSinceStartup ignores timeScale, so setting it to 0 does not affect the
        // measurement.
        endTime = Time.realtimeSinceStartup;
        delta = endTime - beginTime;
        status.text = "Result: It took <b>" + delta.ToString("F2") + "</b> seconds to generate 2000 level tiles.";
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.I))
        {
            var GOs = GameObject.FindGameObjectsWithTag("floor");
            print(GOs.Length);
        }

        if (setBar)
        {
            prBar.sizeDelta = new Vector2(800, 20);
        }
	}
}
