/*
 * Plays globalVars.hitSound at a random pitch through an added 3D AudioSource when a collision
 * starts, and each physics step of contact faster than 5 units relative speed, then removes both
 * source and component after 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class collisionSounds : MonoBehaviour {

    public AudioSource AS;
    public AudioClip clip;
    bool locked;

    // Use this for initialization
    void Start () {
        // Replaces any inspector-assigned source; spatialBlend 1 makes it fully 3D, with
        // maxDistance 7.
        AS = gameObject.AddComponent<AudioSource>();
        AS.spatialBlend = 1;
        AS.maxDistance = 7;
        StartCoroutine(DestroyComponent());
    }

    private void OnCollisionEnter()
    {
            AS.pitch = Random.Range(0.75f, 1.25f);
            AS.PlayOneShot(clip);
    }

    private void OnCollisionStay(Collision hit)
    {
        if (hit.relativeVelocity.magnitude > 5)
        {
            AS.pitch = Random.Range(0.75f, 1.25f);
            AS.PlayOneShot(clip);
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the clip is set before any sound can play.
        clip = globalVars.hitSound;    
    }

    IEnumerator Lock(float t)
    {
        locked = true;
        yield return new WaitForSeconds(t);
        locked = false;
    }

    IEnumerator DestroyComponent()
    {
        yield return new WaitForSeconds(10);
        Destroy(AS);
        Destroy(this);
    }
}
