/*
 * These tests check the two path-finding helpers on small hand-built inputs. GiftWrap gets a
 * scatter of points and must return only the outer hull in a fixed order. FindPath gets a layered
 * graph of Point lists and must return the cheapest chain of links, or null when no chain exists.
 * Graph and Link build that layered graph.
 */
using System.Collections.Generic;
using Pathing;
using UnityEngine;
using Xunit;

public class PathingTests
{
    [Fact]
    public void GiftWrapGivesTheHullInOrderFromTheLeftmostPointAndDropsInnerPoints()
    {
        // (1,1) and (1,0.5) lie inside the square, so they must not appear in the hull. The hull
        // must start at (0,2), not (0,0), although both have x = 0.
        var pts = new List<Vector2> { new Vector2(1, 1), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0), new Vector2(0, 0), new Vector2(1, 0.5f) };
        List<Vector2> hull = PathingMaths.GiftWrap(pts);
        Assert.Equal(new[] { new Vector2(0, 2), new Vector2(2, 2), new Vector2(2, 0), new Vector2(0, 0) }, hull);
    }

    static List<List<Point>> Graph(params Vector2[][] lists)
    {
        var g = new List<List<Point>>();
        // Each inner array becomes one group. An iPair(a, b) names item b of group a.
        foreach (Vector2[] l in lists) g.Add(new List<Point>(System.Array.ConvertAll(l, p => new Point(p))));
        return g;
    }

    static void Link(List<List<Point>> g, iPair a, iPair b)
    {
        // Links are added in both directions, so one Link call makes the edge usable either way.
        g[a.a][a.b].connected.Add(b);
        g[b.a][b.b].connected.Add(a);
    }

    [Fact]
    public void FindPathTakesTheShortestRouteAndNullWhenTheTargetCannotBeReached()
    {
        // Start (0,0); a far corner (0,10) and a near one (5,1); target (10,0).
        var g = Graph(new[] { new Vector2(0, 0) }, new[] { new Vector2(0, 10), new Vector2(5, 1) }, new[] { new Vector2(10, 0) });
        // FindPath takes no endpoints, so the test relies on the route running from group 0 to the
        // last group.
        iPair start = new iPair(0, 0), far = new iPair(1, 0), near = new iPair(1, 1), target = new iPair(2, 0);
        Link(g, start, far); Link(g, far, target); Link(g, start, near); Link(g, near, target);
        Path path = PathingMaths.FindPath(g);
        Assert.Equal(new List<iPair> { start, near, target }, path.points);
        // Via near the cost is |(5,1)| + |(5,-1)| = 2·√26 ≈ 10.2. Via far it is 10 + √200 ≈ 24.1,
        // so near must win.
        Assert.Equal(2 * new Vector2(5, 1).magnitude, path.length, 3);

        // The target group gets no link here, so no chain can reach it and FindPath must return
        // null.
        var cut = Graph(new[] { new Vector2(0, 0) }, new[] { new Vector2(5, 1) }, new[] { new Vector2(10, 0) });
        Link(cut, start, new iPair(1, 0));
        Assert.Null(PathingMaths.FindPath(cut));
    }
}
