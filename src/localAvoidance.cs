/*
 * Each frame fans rays around the world Y axis from this object and stores the farthest hit point
 * within range as targetPos, for a mover to steer toward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class localAvoidance : MonoBehaviour
{

    public int rayAmount;
    public bool test;

    private float highestDist;
    RaycastHit highestHit;

    public Vector3 targetPos;


    public int range = 10;


    public IEnumerator Test()
    {
        transform.eulerAngles = Vector3.zero;
        // Draws the same fan as Scan, one ray per frame, when test is ticked.
        for (int i = rayAmount; i >= 0; i--)
        {
            Debug.DrawRay(transform.position, transform.forward * 5, Color.green, .5f);
            transform.Rotate(0, 180f / rayAmount, 0);
            yield return new WaitForEndOfFrame();
        }
    }


    private void Update()
    {
        if (test)
        {
            test = false;
            StartCoroutine(Test());
        }
        Scan();
    }

    public void Scan()
    {
        highestDist = 0;
        // Rotation is reset and then stepped, so this transform's rotation is overwritten every
        // frame. rayAmount+1 rays cover 0 to 180 degrees; rayAmount 4 gives 0, 45, 90, 135 and
        // 180.
        transform.eulerAngles = Vector3.zero;
        for (int i = rayAmount; i >= 0; i--)
        {
            Ray ray = new Ray(transform.position, transform.forward);
            RaycastHit hit = new RaycastHit();


            if(Physics.Raycast(ray, out hit, range))
            {
                Debug.DrawLine(ray.origin, hit.point, Color.green);

                // If no ray hits, targetPos keeps its previous value.
                if(hit.distance > highestDist)
                {
                    highestDist = hit.distance;
                    highestHit = hit;
                    targetPos = highestHit.point;

                    print("setting targetpos to highest hit");
                }
            }

            transform.Rotate(0, 180f / rayAmount, 0);

        }
        Debug.DrawLine(transform.position, targetPos, Color.blue);
    }
}
