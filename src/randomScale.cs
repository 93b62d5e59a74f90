/*
 * On Awake, when enabled, gives the object random X and Y scale within the set ranges and a Z
 * scale of 1.
 */
using UnityEngine;

public class randomScale : MonoBehaviour
{
    public bool enabled = true;
    public float minY = 0.6f;
    public float maxY = 1.5f;

    public float minX = 0.75f;
    public float maxX = 1.25f;

   

    void Awake()
    {
        if(enabled)
        transform.localScale = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 1);
    }
}
