/*
 * Each frame runs loopIterations CompareTag checks on GO with an empty body, as a load for
 * profiling.
 */
using UnityEngine;

public class perfTest : MonoBehaviour {

    public int loopIterations;
    public GameObject GO;

    int i;

	void Start () {
	
	}

    void Update()
    {
        i = loopIterations;
        while (i > 0)
        {
            if (GO.CompareTag("Player"))
            {

            }
            i--;
        }
    }
}
