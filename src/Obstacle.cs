/*
 * Builds a flat outline for a box-shaped obstacle on the XZ plane. At start the box is grown by
 * the pather's diameter and its eight rotated corners are flattened, with near-duplicates dropped.
 * The gift-wrapped outline is stored as convexHull, relative to center, and loaded into a polygon
 * collider placed at center.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathing;

public class Obstacle : MonoBehaviour
{
    public List<Vector2> convexHull;
    public Transform bounds;
    public Vector2 center;
    public PolygonCollider2D polyCollider;

    void Start()
    {
        center = PathingMaths.ToPathingSpace(bounds.position);
        // Pather.radius 0.5 adds 1 to each axis, so the hull sits half a unit outside the box on
        // every side; this must happen before UpdateCollider2D reads localScale.
        bounds.localScale += Vector3.one * Pather.radius * 2;
        // Shrinking the collider 1% about center keeps segments between the hull's own vertices
        // just outside it.
        polyCollider.transform.localScale = Vector3.one * 0.99f;
        UpdateCollider2D();
    }

    void UpdateCollider2D()
    {
        Vector2[] points = 
        {
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(bounds.localScale.x, bounds.localScale.y, bounds.localScale.z) / 2.0f),
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(-bounds.localScale.x, bounds.localScale.y, bounds.localScale.z) / 2.0f),
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(bounds.localScale.x, -bounds.localScale.y, bounds.localScale.z) / 2.0f),
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(bounds.localScale.x, bounds.localScale.y, -bounds.localScale.z) / 2.0f),
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(-bounds.localScale.x, -bounds.localScale.y, bounds.localScale.z) / 2.0f),
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(bounds.localScale.x, -bounds.localScale.y, -bounds.localScale.z) / 2.0f),   
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(-bounds.localScale.x, bounds.localScale.y, -bounds.localScale.z) / 2.0f),   
            PathingMaths.ToPathingSpace(bounds.rotation * new Vector3(-bounds.localScale.x, -bounds.localScale.y, -bounds.localScale.z) / 2.0f)   
        };
        // Flattening drops Y, so an unrotated box yields each XZ corner twice; points under 0.01
        // apart are merged, turning eight corners into four.
        List<Vector2> points_copy = new List<Vector2>(points); 
        for (int i = 0; i < points_copy.Count; i++)
        {
            for (int j = 0; j < points_copy.Count; j++)
            {
                if ((points_copy[i] - points_copy[j]).sqrMagnitude < 0.0001 && i != j)
                {
                    points_copy.RemoveAt(j);
                    j--; 
                }
            }
        }

        convexHull = PathingMaths.GiftWrap(points_copy);
        polyCollider.transform.position = center;
        polyCollider.transform.rotation = Quaternion.identity;
        polyCollider.SetPath(0, convexHull.ToArray());
    }
    /// <summary>
    /// Wraps by one period only, so it is correct for a from -b to 2b-1, e.g. mod(-1, 4) = 3.
    /// </summary>
    int mod(int a, int b)
     {
        if (a < 0)
            return a + b;
        else if (a >= b)
            return a - b;
        else
            return a;
     }
}
