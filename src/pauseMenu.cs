/*
 * Runs the in-game pause menu: releasing Escape switches between Pause and Continue only while the
 * canvas is active and the player is not in a vehicle. While paused, Space fades and loads the
 * menu scene, and Left Shift fades and quits. Pause slows time to 0.1 instead of stopping it and
 * disables player movement; Continue undoes both. Player and camera come from globalVars at Start.
 * PauseToggle is a separate path that also switches depth of field.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class pauseMenu : MonoBehaviour {

    public GameObject pauseMenuGO;
    GameObject player, FPSCam;
    bool paused = false;

	// Use this for initialization
	void Start () {
        player = globalVars.PLY;
        FPSCam = globalVars.PCAM;

    }

    private void OnEnable()
    {
    }

    // Update is called once per frame
    void Update () {

        // GetKeyUp acts on release, so a held Escape switches only once.
        if (Input.GetKeyUp(KeyCode.Escape) && globalVars.canvas.activeInHierarchy && !globalVars.isInVehicle)
        {
            if (paused)
            {
                Continue();
            }
            else
            {
                Pause();
            }
        }

        if (paused && Input.GetKeyDown(KeyCode.Space))
        {
            MainMenu();
        }

        if (paused && Input.GetKeyDown(KeyCode.LeftShift))
        {
            QuitFade();
        }
    }

    public void Pause()
    {
        paused = true;
        globalVars.isPaused = true;
        // Invoke delays are scaled, so the 0.05 s delays in MainMenu and QuitFade take about 0.5 s
        // real time while paused.
        Time.timeScale = 0.1f;
        pauseMenuGO.active = true;
        player.GetComponent<FirstPersonController>().enabled = false;
        // The cursor stays locked and hidden in both states.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void Continue()
    {
        paused = false;
        globalVars.isPaused = false;
        Time.timeScale = 1;
        pauseMenuGO.active = false;
        player.GetComponent<FirstPersonController>().enabled = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void MainMenu()
    {
        NeoFader.toBlack(0.03f);
        Invoke("LoadMM", 0.05f);
    }

    public void LoadMM()
    {
        // Loading by name needs a scene called menu in the build settings.
        Application.LoadLevel("menu");
    }

    public void QuitFade()
    {
        NeoFader.toBlack(0.04f);
        Invoke("Quit", 0.05f);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Flips the menu, then sets time scale, depth of field and player control from the new menu
    /// state.
    /// </summary>
    public void PauseToggle()
    {
        pauseMenuGO.active = !pauseMenuGO.active;
        paused = pauseMenuGO.active;
        globalVars.isPaused = pauseMenuGO.active;
        // Flips on the current scale, not on the menu state, so the two match only while they stay
        // in step.
        SetTimeScale();
        FPSCam.GetComponent<DepthOfFieldDeprecated>().enabled = pauseMenuGO.active;
        player.GetComponent<FirstPersonController>().enabled = !pauseMenuGO.active;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void SetTimeScale()
    {
        // Exactly 1 becomes 0.1; any other value, 0 included, becomes 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0.1f;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
