/*
 * Spawns a size.x by size.y grid of template copies, 5 apart, centred on the origin and turned
 * randomly about Y; size.x 3 gives X at -5, 0 and 5.
 */
using UnityEngine;

public class RandomSpawner : MonoBehaviour
{
    public Transform template;
    public Vector2 size;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < size.x; i++)
        {
            for (int j = 0; j < size.y; j++)
            {
                Instantiate(template, new Vector3(i-0.5f*size.x+0.5f,0,j-0.5f*size.y+0.5f)*5, Quaternion.Euler(0,Random.Range(0,360),0));
            }
        }
    }
}
