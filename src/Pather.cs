/*
 * Moves this object across the XZ plane toward player along a path around Obstacle hulls. A
 * repeating coroutine grows a convex search region from the line to the player until the set of
 * overlapped obstacles stops changing or intelligence rounds pass. It then builds graph from those
 * hulls plus start and goal, and runs PathingMaths.FindPath. FixedUpdate walks path one node at a
 * time through progress, which each finished cycle resets to the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathing;

public class Pather : MonoBehaviour
{
    /// <summary>
    /// Shared inflation radius; Obstacle adds twice this to each box's scale.
    /// </summary>
    public static float radius = 0.5f;
        
    public int intelligence;
    public int memory;
    public float speed;
    public LayerMask layer;

    ContactFilter2D filter;
    PolygonCollider2D testingCollider;

    public Transform player;
    public List<List<Point>> graph;
    public Path path;
    public int progress;

    // Start is called before the first frame update
    void Start()
    {
        filter = new ContactFilter2D();
        filter.layerMask = layer;
        filter.useLayerMask = true;

        // The coroutine waits one second first, so testingCollider below exists before it is used.
        StartCoroutine(StartRepathCycle());
        testingCollider = new GameObject().AddComponent<PolygonCollider2D>();

        testingCollider.pathCount = 1;
    }

    private void FixedUpdate()
    {
        if (path != null && graph != null)
        {
            // progress indexes the segment being walked, from path.points[progress] to the next
            // point; walking stops at the last point.
            if (progress < path.points.Count - 1)
            {
                iPair nextPointPath = path.points[progress + 1];
                iPair currentPointPath = path.points[progress];
                Vector3 nextPoint = PathingMaths.FromPathingSpace(graph[nextPointPath.a][nextPointPath.b].position);
                // Height is kept so motion stays horizontal; MoveTowards lands exactly on the
                // target once within one step, which the equality test relies on.
                nextPoint.y = transform.position.y;
                
                this.transform.position = Vector3.MoveTowards(this.transform.position, nextPoint, speed * Time.deltaTime);

                if (this.transform.position == nextPoint)
                    progress++;
            }
        }
    }

    IEnumerator StartRepathCycle()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(RepathCycle());
    }

    IEnumerator RepathCycle()
    {
        int oldProgress = progress;

        Vector2 playerPosition = PathingMaths.ToPathingSpace(player.position);
        Vector2 selfPosition = PathingMaths.ToPathingSpace(transform.position);

        testingCollider.transform.position = Vector3.zero;
        // Seeds the search with every collider on layer that the straight line to the player
        // crosses.
        RaycastHit2D[] hits = Physics2D.LinecastAll(selfPosition, playerPosition, layer);
        List<Collider2D> colliders = new List<Collider2D>();

        List<Vector2> hull = new List<Vector2>();
        for (int i = 0; i < hits.Length; i++)
        {
            colliders.Add(hits[i].collider);

            // Each collider on layer is expected to sit on a child of an Obstacle; its hull is
            // offset by center into pathing space.
            Obstacle collided = colliders[i].transform.parent.GetComponent<Obstacle>();
            for (int j = 0; j < collided.convexHull.Count; j++)
                hull.Add(collided.convexHull[j] + collided.center);
        }
        hull.Add(playerPosition);
        hull.Add(selfPosition);
        // The hull of those vertices plus both endpoints is the first search region.
        hull = PathingMaths.GiftWrap(hull);

        Collider2D[] newColliders = new Collider2D[memory];
        testingCollider.SetPath(0, hull.ToArray());
        // Waiting one physics step lets the new collider shape take effect before the overlap
        // query.
        yield return new WaitForFixedUpdate();

        int length = hits.Length;
        // Returns how many colliders were written into newColliders, so at most memory are
        // counted.
        int newLength = testingCollider.OverlapCollider(filter, newColliders);

        int iterations = 0;
        // Repeats while the overlap count changed, at most intelligence rounds; each round adds
        // the hulls of newly touched obstacles and rewraps.
        while (length != newLength && iterations < intelligence)
        {
            for (int i = 0; i < newLength; i++)
            {
                if (!colliders.Contains(newColliders[i]))
                {
                    Obstacle collided = newColliders[i].transform.parent.GetComponent<Obstacle>();
                    for (int j = 0; j < collided.convexHull.Count; j++)
                        hull.Add(collided.convexHull[j] + collided.center);
                }
            }

            colliders = new List<Collider2D>(newColliders);
            length = newLength;
            hull = PathingMaths.GiftWrap(hull);

            testingCollider.SetPath(0, hull.ToArray());
            yield return new WaitForSeconds(0.1f);
            newLength = testingCollider.OverlapCollider(filter, newColliders);
            iterations++;
        }

        // Group 0 becomes self and the last group the player, with obstacle hulls in between in
        // colliders order; FindPath relies on this start and goal placement.
        List<List<Point>> newGraph = new List<List<Point>>();
        for (int i = 0; i < length; i++)
        {
            Obstacle collided = colliders[i].transform.parent.GetComponent<Obstacle>();
            newGraph.Add(new List<Point>());

            for (int j = 0; j < collided.convexHull.Count; j++)
                newGraph[i].Add(new Point(collided.convexHull[j] + collided.center));
        }

        Point[] selfPoint = { new Point(selfPosition) };
        Point[] playerPoint = { new Point(playerPosition) };
        newGraph.Insert(0, new List<Point>(selfPoint));
        newGraph.Add(new List<Point>(playerPoint));

        for (int i = 0; i < newGraph.Count; i++)
        {
            for (int j = 0; j < newGraph[i].Count; j++)
            {
                for (int k = 0; k < newGraph.Count; k++)
                {
                    if (k != i)
                    {
                        for (int l = 0; l < newGraph[k].Count; l++)
                        {
                            // Pairs already logged as blocked are skipped; a clear line adds only
                            // the edge from (i,j), while a blocked one is logged on (k,l) so the
                            // reverse test is not repeated.
                            if (!LoggedNotConnected(newGraph[i][j], new iPair(k, l)))
                            {
                                if (!Physics2D.Linecast(newGraph[i][j].position, newGraph[k][l].position, layer))
                                {
                                    newGraph[i][j].connected.Add(new iPair(k, l));
                                }
                                else
                                {
                                    newGraph[k][l].notConnected.Add(new iPair(i, j));
                                }
                            }
                        }
                    }
                }

                // Joins hull neighbours within a group; with two points prev and next are the same
                // index (mod(-1,2) = mod(1,2) = 1), so next is only added from three points up.
                if (newGraph[i].Count >= 2)
                {
                    int prevIndex = mod(j - 1, newGraph[i].Count);
                    if (!Physics2D.Linecast(newGraph[i][j].position, newGraph[i][prevIndex].position, layer))
                        newGraph[i][j].connected.Add(new iPair(i, prevIndex));
                }
                if (newGraph[i].Count >= 3)
                {
                    int nextIndex = mod(j + 1, newGraph[i].Count);
                    if (!Physics2D.Linecast(newGraph[i][j].position, newGraph[i][nextIndex].position, layer))
                        newGraph[i][j].connected.Add(new iPair(i, nextIndex));
                }
            }
            // Yielding once per group spreads the linecasts over several frames.
            yield return null;
        }

        graph = newGraph;
        path = PathingMaths.FindPath(graph);

        progress = 0;
        // Skips nodes already passed: while the pather lies beyond the second point along the
        // first-to-second direction (negative dot product), advance, always leaving the last
        // segment.
        if (path != null && path.points.Count > 2)
        {
            iPair first = path.points[progress];
            iPair second = path.points[progress + 1];

            Vector3 firstPoint = PathingMaths.FromPathingSpace(graph[first.a][first.b].position);
            Vector3 secondPoint = PathingMaths.FromPathingSpace(graph[second.a][second.b].position);

            firstPoint.y = transform.position.y;
            secondPoint.y = transform.position.y;

            while (Vector3.Dot(secondPoint - transform.position, secondPoint - firstPoint) < 0 && progress < (path.points.Count - 2))
            {
                progress++;
                first = path.points[progress];
                second = path.points[progress + 1];

                firstPoint = PathingMaths.FromPathingSpace(graph[first.a][first.b].position);
                secondPoint = PathingMaths.FromPathingSpace(graph[second.a][second.b].position);

                firstPoint.y = transform.position.y;
                secondPoint.y = transform.position.y;
            }
        }

        // Each cycle starts the next as a new coroutine, so repathing runs continuously.
        StartCoroutine(RepathCycle());
    }

    int mod(int a, int b)
    {
        if (a < 0)
            return a + b;
        else if (a >= b)
            return a - b;
        else
            return a;
    }

    /// <summary>
    /// Linear search of point.notConnected for an exact (a, b) match.
    /// </summary>
    bool LoggedNotConnected(Point point, iPair query)
    {
        for (int i = 0; i < point.notConnected.Count; i++)
        {
            if (point.notConnected[i].a == query.a )
            {
                if (point.notConnected[i].b == query.b)
                {
                    return true; 
                }
            }
        }

        return false;
    }
}
