/*
 * Repeatedly scans a sphere of radius scanExtents.x around this object for colliders on layers,
 * and calls SpawnInit on each one's nodeSpawn, one per frame, then starts the next scan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class worldGenTrigger : MonoBehaviour {

    public Vector3 scanExtents;
    public LayerMask layers;
    float tickWait;
    public float ticksPerSecond;
    Vector3 center;
    public Collider[] colliders;
    nodeSpawn NSS;

    void Start()
    {
        StartCoroutine(Tick());
    }

    public IEnumerator Tick()
    {
        // 4 ticks per second gives a 0.25 second wait before each scan.
        tickWait = 1 / ticksPerSecond;
        center = transform.position;
        yield return new WaitForSeconds(tickWait);
        colliders = Physics.OverlapSphere(center, scanExtents.x, layers);

        foreach (var hit in colliders)
        {
            yield return new WaitForEndOfFrame();
            
            // Every collider found must carry a nodeSpawn.
            NSS = hit.gameObject.GetComponent<nodeSpawn>();
            NSS.SpawnInit();
        }

        // Starts a fresh coroutine instead of looping; center is re-read, so the scan follows this
        // object.
        StartCoroutine(Tick());
    }
}
