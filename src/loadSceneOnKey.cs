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
            // One press loads the scene once.
            ready = false;
            NeoFader.toBlack(fadeTime);
            print("loading scene, time scale is " + Time.timeScale);

            // skipFade loads now; otherwise the load starts when the fade is done.
            if (skipFade)
                SceneManager.LoadSceneAsync(sceneToLoad);
            else
                Invoke("LoadScene", fadeTime);
        }
    }

    public void LoadScene()
    {
        SceneManager.LoadSceneAsync(sceneToLoad);           // load the target scene
    }
}
