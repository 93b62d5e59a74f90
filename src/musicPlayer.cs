/*
 * Plays one clip at a time with PlayOneShot. OnDay picks tracksDay[trackNum] at volume 0.1, and
 * OnNight picks tracksNight[trackNum] at full volume and then advances trackNum.
 */
using UnityEngine;

public class musicPlayer : MonoBehaviour {

    public AudioClip[] tracksDay;
    public AudioClip[] tracksNight;

    public AudioSource AS;

    public AudioClip currentTrack;
    public int trackNum;

	// Use this for initialization
	void Start ()
    {
        OnDay();	    
	}

    void OnDay()
    {
        AS.Stop();
        AS.volume = 0.1f;
        // After OnNight has advanced trackNum to 4, it wraps back to 0 here, so day tracks cycle
        // through indices 0 to 3.
        if (trackNum == 4)
            trackNum = 0;

        currentTrack = tracksDay[trackNum];
        AS.PlayOneShot(currentTrack);
    }

    void OnNight()
    {
        AS.Stop();
        AS.volume = 1f;
        currentTrack = tracksNight[trackNum];
        AS.PlayOneShot(currentTrack);

        trackNum++;
    }
}
