/*
 * After 6.5 seconds shows a text object and slows time to 0.01; once shown, Space restores normal
 * time, hides the text and removes this component.
 */
using UnityEngine;

public class splashTime : MonoBehaviour {

    bool reachedF1;
    public GameObject text;

	// Use this for initialization
	void Start () {
        Invoke("F1", 6.5f);
	}
	
    void F1()
    {
        reachedF1 = true;
        text.SetActive(true);
        print("set active");
        Time.timeScale = 0.01f;
    }

	// Update is called once per frame
	void Update () {

        // Space is ignored until F1 has run.
        if (reachedF1 && Input.GetKeyDown(KeyCode.Space))
        {
            Time.timeScale = 1;
            text.SetActive(false);
            Destroy(this);
        }
	}
}
