/*
 * Plays the assigned clip at a random pitch from a 3D AudioSource added at Start, on collision
 * start or on contact above 7 units relative speed, with a 0.1 second lock between sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class collisionSoundsStatic : MonoBehaviour {

    public AudioSource AS;
    public AudioClip clip;
    bool locked;

    // Use this for initialization
    void Start () {
        // Nothing here assigns clip, so it must be set in the inspector.
        AS = gameObject.AddComponent<AudioSource>();
        AS.spatialBlend = 1;
        AS.maxDistance = 15;
    }

    private void OnCollisionEnter()
    {
        if (!locked)
        {
            AS.pitch = Random.Range(0.75f, 1.25f);
            AS.PlayOneShot(clip);
            // Lock keeps locked true for 0.1 seconds of scaled time, so at most one sound plays in
            // that window across both callbacks.
            StartCoroutine(Lock(0.1f));
        }
    }

    private void OnCollisionStay(Collision hit)
    {
        if (!locked)
        {
            if (hit.relativeVelocity.magnitude > 7)
            {
                AS.pitch = Random.Range(0.75f, 1.25f);
                AS.PlayOneShot(clip);
                StartCoroutine(Lock(0.1f));
            }
        }
    }

    void OnEnable()
    {
    }

    IEnumerator Lock(float t)
    {
        locked = true;
        yield return new WaitForSeconds(t);
        locked = false;
    }

    IEnumerator DestroyComponent(float t)
    {
        yield return new WaitForSeconds(t);
        Destroy(AS);
        Destroy(this);
    }
}
