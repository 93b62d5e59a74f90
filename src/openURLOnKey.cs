/*
 * Opens URLString when key is pressed. With persistent set, the object survives scene loads, so
 * the key keeps working in later scenes.
 */
using UnityEngine;

public class openURLOnKey : MonoBehaviour {

	public KeyCode key;
    public string URLString;

    public bool persistent;

    void Awake()
    {
        if (persistent)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
    }

	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(key))
        {
            Application.OpenURL(URLString);
        }
	}
}
