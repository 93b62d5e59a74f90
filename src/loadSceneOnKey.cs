using UnityEngine;
using UnityEngine.SceneManagement;

public class loadSceneOnKey : MonoBehaviour {

    public KeyCode key;
    public string sceneToLoad;

    public float fadeTime = 1f;
    public float readyTime = 3f;

    bool ready;

    public bool skipFade;

    void Start()
    {
        // Key presses are ignored for the first readyTime seconds.
        Invoke("Ready", readyTime);
    }

    public void Ready()
    {
        Debug.Log("Now ready.");
        ready = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(key) && ready)
        {
            NeoFader.toBlack(fadeTime);
            // Loads 1 s later whatever fadeTime is, so longer fades get cut short.
            Invoke("LoadScene", 1f);
            print("loading scene, time scale is " + Time.timeScale);

            // skipFade loads now, but the delayed load is still scheduled and will start a second
            // load.
            if (skipFade)
                SceneManager.LoadSceneAsync(sceneToLoad);
        }
    }

    public void LoadScene()
    {
        SceneManager.LoadSceneAsync(sceneToLoad);           // load the target scene
    }
}
