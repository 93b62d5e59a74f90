/*
 * On each OnDay message, spawns spawnCount staff objects one every 5 seconds, 15 units above the
 * player and 60 ahead on z with a random x offset, then raises the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class staffSpawner : MonoBehaviour {

    public GameObject staff;
    Transform player;
    public int spawnCount;

	// Use this for initialization
	void Start () {
        player = globalVars.PLY.transform;
	}

    void OnDay()
    {
        StartCoroutine(Spawn(spawnCount));
        // The coroutine already holds the old value, so each OnDay spawns one more than the last.
        spawnCount++;
    }

    void OnNight()
    {
        
    }

    public IEnumerator Spawn(int i)
    {
        while (i > 0)
        {
            // The int Range gives an x offset of -60 to 59.
            Instantiate(staff, new Vector3(player.localPosition.x + Random.Range(-60, 60), player.localPosition.y + 15, player.localPosition.z + 60), Quaternion.identity);
            i--;
            yield return new WaitForSeconds(5);
        }
    }
}
