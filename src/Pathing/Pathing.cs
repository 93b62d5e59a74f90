/*
 * Shared pathing types and maths. iPair addresses a point as (group, index) in a graph of Point
 * lists, Point holds a 2D position with adjacency lists, and Path is an ordered list of iPairs
 * with its summed length. PathingMaths converts between world XZ and 2D, builds convex hulls by
 * gift wrapping, and finds a shortest path through the graph by repeatedly extending the shortest
 * open path.
 */
using System; 
using System.Collections.Generic;
using UnityEngine;

namespace Pathing
{ 
    /// <summary>
    /// In graphs a is the group and b the index inside it; equality compares both fields.
    /// </summary>
    public struct iPair
    {
        public int a; 
        public int b;

        public iPair(int A, int B)
        {
            a = A; 
            b = B; 
        }

        public override int GetHashCode()
        {
            return a + b;
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            if (((iPair)obj).a == a)
            {
                if (((iPair)obj).b == b)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool operator== (iPair p1, iPair p2)
        {
            return p1.Equals(p2);
        }

        public static bool operator !=(iPair p1, iPair p2)
        {
            return !p1.Equals(p2);
        }
    }

    public class Point
    {
        public Vector2 position;
        public List<iPair> connected;
        public List<iPair> notConnected;
        /// <summary>
        /// Search state for FindPath: 0 means unvisited, -1 settled, and anything else the best
        /// distance found so far.
        /// </summary>
        public float metaData;

        public Point(Vector2 pos)
        {
            position = pos;
            connected = new List<iPair>();
            notConnected = new List<iPair>();
            metaData = 0;
        }
    }

    public class Path
    {
        public List<iPair> points; 
        public float length;

        public Path()
        {
            points = new List<iPair>();
            length = 0;
        }

        public Path(iPair point)
        {
            points = new List<iPair>();
            points.Add(point);
            length = 0;
        }

        /// <summary>
        /// Copies the list, so adding to the clone leaves the original untouched.
        /// </summary>
        public Path Clone()
        {
            return new Path()
            {
                points = new List<iPair>(this.points),
                length = this.length
            };
        }
    }

    public class PathingMaths
    {
        public PathingMaths()
        {

        }

        /// <summary>
        /// World X and Z become 2D x and y; height is dropped, and FromPathingSpace puts it back as
        /// 0.
        /// </summary>
        public static Vector2 ToPathingSpace(Vector3 vector)
        {
            return new Vector2(vector.x, vector.z);
        }

        public static Vector3 FromPathingSpace(Vector2 vector)
        {
            return new Vector3(vector.x, 0, vector.y);
        }

        public static Vector3 Floor(Vector3 vector)
        {
            return new Vector3(vector.x, 0, vector.z);
        }

        /// <summary>
        /// Starts from the leftmost point (the first one on ties) and keeps choosing the next hull
        /// point from the current one. Chosen points are removed so they are not picked again, but
        /// the start stays so the walk can close on it.
        /// </summary>
        public static List<Vector2> GiftWrap(List<Vector2> pts)
        {
            List<Vector2> pointsList = new List<Vector2>(pts);
            List<Vector2> path = new List<Vector2>();

            int index = 0;
            for (int i = 1; i < pts.Count; i++)
            {
                if (pointsList[i].x < pointsList[index].x)
                    index = i;
            }

            Vector2 startPoint = pointsList[index];
            Vector2 currentPoint = startPoint;
            path.Add(startPoint);

            index = GiftWrapGetNext(pointsList, currentPoint);
            while (pointsList[index] != startPoint)
            {
                currentPoint = pointsList[index];
                path.Add(pointsList[index]);
                pointsList.RemoveAt(index);

                index = GiftWrapGetNext(pointsList, currentPoint);
            }

            return path;
        }

        /// <summary>
        /// Each pass takes the first remaining point as candidate, drops every point whose cross
        /// product with it is not positive, then drops the candidate; the last survivor is
        /// returned. From (0,0) with (1,0) and (0,1), the cross product is 1, so (0,1) stays, (1,0)
        /// is dropped and (0,1) returned.
        /// </summary>
        static int GiftWrapGetNext(List<Vector2> points, Vector2 Path)
        {
            List<Vector2> validPoints = new List<Vector2>(points.ToArray());
            while (true)
            {
                Vector2 a = validPoints[0] - Path;

                // A candidate equal to the current point has no direction, so it filters nothing.
                if (a != Vector2.zero)
                {
                    for (int i = 1; i < validPoints.Count; i++)
                    {
                        Vector2 b = (validPoints[i] - Path);
                        if ((a.x * b.y - a.y * b.x) <= 0)
                        {
                            validPoints.RemoveAt(i);
                            i--;
                        }
                    }
                }

                if (validPoints.Count == 1)
                {
                    return points.IndexOf(validPoints[0]);
                }

                validPoints.RemoveAt(0);
            }
        }

        /// <summary>
        /// Expects every Point's metaData at 0, since it marks points in place. Starts at (0,0) and
        /// targets the last point of the last group, returning null if that point is never reached.
        /// </summary>
        public static Path FindPath(List<List<Point>> graph)
        {   
            List<Path> paths = new List<Path>();
            paths.Add(new Path(new iPair(0, 0)));
            Path prime = null; 

            while (paths.Count > 0)
            {
                // Expands the shortest open path; e.g. a start at (0,0) linked to a point at (3,4)
                // gives that neighbour length 5.
                int shortestPath = FindShortestPath(paths);  
                Path hotPath = paths[shortestPath];

                iPair hotNode = hotPath.points[hotPath.points.Count - 1];
                Point node = graph[hotNode.a][hotNode.b];

                if (hotNode == new iPair(graph.Count - 1, graph[graph.Count - 1].Count - 1))
                {
                    return prime; 
                }

                for (int i = 0; i < node.connected.Count; i++)
                {
                    iPair conn = node.connected[i];
                    Point connPoint = graph[conn.a][conn.b];

                    if (connPoint.metaData != -1)
                    {
                        float distance = (node.position - connPoint.position).magnitude + hotPath.length;
                        // First discovery records the distance and opens a new path; prime
                        // remembers the one ending at the goal.
                        if (connPoint.metaData == 0)
                        {
                            connPoint.metaData = distance;
                            Path hotPathA = hotPath.Clone();
                            hotPathA.points.Add(conn);
                            hotPathA.length = distance;
                            paths.Add(hotPathA);

                            if (conn == new iPair(graph.Count - 1, graph[graph.Count - 1].Count - 1))
                            {
                                prime = hotPathA;
                            }
                        }

                        // A shorter route rewrites the open path ending at conn to pass through
                        // the current node; prime is the same object as that entry, so this can
                        // change it too.
                        if (connPoint.metaData > distance)
                        {
                            connPoint.metaData = distance;
                            int pathWithPoint = GetPathWithNode(paths, conn);
                            paths[pathWithPoint].points = new List<iPair>(paths[shortestPath].points);
                            paths[pathWithPoint].points.Add(conn);
                            paths[pathWithPoint].length = distance;
                        }
                    }
                }

                // Settled points are never expanded again, and their path leaves the open list.
                node.metaData = -1;
                paths.RemoveAt(shortestPath);
            }

            return prime;   
        }

        /// <summary>
        /// The earliest index wins on ties.
        /// </summary>
        public static int FindShortestPath(List<Path> paths)
        {
            int shortestPathIndex = 0;

            for (int i = 1; i < paths.Count; i++)
            {
                if (paths[i].length < paths[shortestPathIndex].length)
                    shortestPathIndex = i; 
            }

            return shortestPathIndex; 
        }

        /// <summary>
        /// Returns -1 if no open path ends at node.
        /// </summary>
        public static int GetPathWithNode(List<Path> paths, iPair node)
        {
            for (int i = 0; i < paths.Count; i++)
            {
                if (paths[i].points[paths[i].points.Count-1] == node)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
