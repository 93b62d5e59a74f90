/*
 * Alternates day and night on timers: Start schedules Night after daySeconds, and Night and Day
 * each schedule the other, so one pending Invoke drives the cycle. Each switch sends OnNight or
 * OnDay to every object in messages, plays a sound and swaps the light, skybox, fog, camera
 * background and ambient colour. Day also increments dayNum and shows it in dayCounter. Key 5
 * cancels the pending switch and forces the opposite phase 0.1 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class dayNightCycle : MonoBehaviour {

    public GameObject mainLight;
    public AudioSource AS;
    public AudioClip lightsOnSnd, lightsOffSnd;
    public Material skyboxMaterial;
    public Color fogDayColor;
    public Color backgroundDayColor;
    public Color ambientDayColor;
    public Color ambientNightColor;

    public Text dayCounter;

    public GameObject[] messages;

    public int daySeconds = 300;
    public int nightSeconds = 300;

    public int dayNum;

    public bool isDay = true;

    // Use this for initialization
    void Start () {
        Invoke("Night", daySeconds);
	}

    public void Night()
    {
        isDay = false;

        foreach (GameObject item in messages)
        {
            // SendMessage requires a receiver by default, so an entry without OnNight logs an
            // error.
            item.SendMessage("OnNight");
        }
        
        AS.PlayOneShot(lightsOffSnd);

        mainLight.SetActive(false);
        // No skybox plus black fog and background darkens the distance; fog end drops from 70 to
        // 40.
        RenderSettings.skybox = null;
        RenderSettings.fogColor = Color.black;
        Camera.main.backgroundColor = Color.black;
        RenderSettings.ambientLight = ambientNightColor;
        RenderSettings.fogEndDistance = 40;
        Invoke("Day", nightSeconds);
    }

    public void Day()
    {
        dayNum++;
        // dayNum starts at its inspector value, so the first Day shows that value plus one.
        dayCounter.text = "Day " + dayNum.ToString();

        isDay = true;

        foreach (GameObject item in messages)
        {
            item.SendMessage("OnDay");
        }
        
        AS.PlayOneShot(lightsOnSnd);

        mainLight.SetActive(true);
        RenderSettings.skybox = skyboxMaterial;
        RenderSettings.fogColor = fogDayColor;
        Camera.main.backgroundColor = backgroundDayColor;
        RenderSettings.ambientLight = ambientDayColor;
        RenderSettings.fogEndDistance = 70;
        Invoke("Night", daySeconds);
    }

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            if (isDay)
            {
                // Clears every pending Invoke on this component, so the scheduled switch does not
                // also fire.
                CancelInvoke();
                Invoke("Night", 0.1f);
            }

            // isDay only changes when the invoked method runs, so just one of the two branches
            // fires per press.
            if (!isDay)
            {
                CancelInvoke();
                Invoke("Day", 0.1f);
            }
        }
	}
}
