/*
 * Plays the staff's sounds on separate AudioSources: idle clips at random intervals by night,
 * swing effects and pitched footsteps. Start reads globalVars.DNC, so that value must be set by
 * then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class staffAudio : MonoBehaviour {
    public AudioSource AS;

    public AudioSource StepAS;

    public AudioSource FXAS;

    public AudioClip[] idle;

    public AudioClip swingSound;

    public AudioClip step;

    private dayNightCycle DNC;

    private AudioClip current;

    public float idleWaitMin = 10f;

    public float idleWaitMax = 40f;

    private void Start() {
        DNC = globalVars.DNC;
        Invoke("PlayIdle", Random.Range(idleWaitMin, idleWaitMax));
    }

    public void PlayIdle() {
        if (!DNC.isDay) {
            current = idle[Random.Range(0, idle.Length)];
            AS.PlayOneShot(current);
        }
        // Reschedules on every call, even by day, so the idle loop keeps running and resumes at
        // night.
        Invoke("PlayIdle", Random.Range(idleWaitMin, idleWaitMax));
    }

    public void PlaySwing() {
        FXAS.PlayOneShot(swingSound);
    }

    public void PlayStep() {
        // A random pitch between 0.5 and 1.1 makes each footstep sound slightly different.
        StepAS.pitch = Random.Range(0.5f, 1.1f);
        StepAS.PlayOneShot(step);
    }

    public void WalkCycle() {
        StartCoroutine(WalkSounds());
    }

    /// <summary>
    /// Plays two steps, 0.15 and 0.75 seconds after WalkCycle starts.
    /// </summary>
    public IEnumerator WalkSounds() {
        yield return new WaitForSeconds(0.15f);
        PlayStep();
        yield return new WaitForSeconds(0.60f);
        PlayStep();
    }
}
