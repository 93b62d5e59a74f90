/*
 * These tests check world behaviour on running scenes: staff AI by day and night, the store that
 * adds modules as the player walks, the Pather and Avoider agents, and the objects that follow the
 * player. Each test reads positions, states and the last played sounds after scripted moves and
 * waits. The store and Pather tests also cross-check each other's output, such as node positions
 * and linecasts along path segments.
 */
using System.Collections.Generic;
using Pathing;
using UnityEngine;
using Xunit;

/// <summary>Staff, the self-building world, the pathing and avoidance agents, followers and the minimap.</summary>
public class WorldTests
{
    static List<GameObject> All(string name) => new List<GameObject>(Object.FindObjectsOfType<GameObject>()).FindAll(g => g.name == name);
    static GameObject Named(string name) => Engine.Named(name);

    [Fact]
    public void StaffIdleByDayAndChaseAttackAndHurtByNight()
    {
        Play.StartMain();
        GameObject staff = Named("Staff");
        StaffAI ai = staff.GetComponent<StaffAI>();
        // By day the staff stands at IdlePoint in the idle state, with only steps heard.
        Assert.Equal(Named("IdlePoint").transform.position, staff.transform.position);
        Assert.Equal("idle", ai.nextState);
        Assert.Null(ai.audio.AS.lastPlayed);
        Assert.Equal("step", ai.audio.StepAS.lastPlayed.name);
        // At night it targets the player, attacks within 1.5 s and takes HP from 100 to 80.
        Play.Do("press Alpha5", "wait 1.5");
        Assert.Equal(ai.playerTarget, ai.BOA.target);
        Assert.Equal("attack", ai.nextState);
        Assert.Equal("AttackFast", ai.anim.state);
        Assert.Equal("swing", ai.audio.FXAS.lastPlayed.name);
        Assert.Equal(80, globalVars.PHP.HP);
        Assert.Equal(" because the staff tore you apart.", globalVars.PHP.deathCause);
        Play.Do("wait 40");
        Assert.Contains(ai.audio.AS.lastPlayed, ai.audio.idle);
        // Back in day, after 2 s the component under SHS is disabled.
        Play.Do("press Alpha5", "wait 2");
        Assert.False(ai.SHS.enabled);

        FurnitureHP cabinet = Play.Get<FurnitureHP>("Cabinet");
        // One furniture attack brings the cabinet's HP to 0.
        ai.AttackFurniture(cabinet.gameObject);
        Assert.Equal(0, cabinet.HP);
    }

    [Fact]
    public void TheStoreBuildsItselfIntoFreeCellsAroundThePlayer()
    {
        Play.StartMain();
        // At start there are hallways at z 0 and 10, four displays at x = ±2.5 and one aisle
        // module at (100, 5, 0).
        Assert.Equal(new[] { 0f, 10f }, All("Hallway(Clone)").ConvertAll(h => h.transform.position.z));
        List<GameObject> displays = All("Display(Clone)");
        Assert.Equal(4, displays.Count);
        Assert.All(displays, d => Assert.Equal(2.5f, Mathf.Abs(d.transform.position.x)));
        List<GameObject> debugModules = All("Aisle Module(Clone)").FindAll(m => m.transform.position == new Vector3(100, 5, 0));
        Assert.Single(debugModules);

        // Walking toward StoreNode fills four cells and removes that node.
        Play.Do("face StoreNode", "hold W", "wait 5.5", "release W", "wait 1");
        var cells = new List<Vector3>();
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
            if (g.name.EndsWith("Module(Clone)") && g.transform.position.x != 100)
            {
                cells.Add(g.transform.position);
                // The +0.5 shift lets an angle just under a multiple of 90, such as 269.99, wrap
                // to about 0.49 and still round to 0.
                Assert.Equal(0, Mathf.Repeat(g.transform.eulerAngles.y + 0.5f, 90), 0);
            }
        Assert.Equal(new HashSet<Vector3> { new Vector3(0, 5, 50), new Vector3(0, 5, 30), new Vector3(-20, 5, 30), new Vector3(20, 5, 30) }, new HashSet<Vector3>(cells));
        Assert.Null(GameObject.Find("StoreNode"));
        Assert.Empty(All("node1").FindAll(n => n.transform.position.z == 10));
        Assert.NotEmpty(All("node2").FindAll(n => n.transform.position == new Vector3(0, 5, 70)));
        // Five floor pieces must sit on layer 14, written as 4 + 1.
        Assert.Equal(4 + 1, new List<GameObject>(GameObject.FindGameObjectsWithTag("floor")).FindAll(f => f.layer == 14).Count);
    }

    [Fact]
    public void ThePatherGoesRoundTheObstacleAndStandsWhenThePlayerCannotBeReached()
    {
        Play.Start("main");
        Pather pather = Play.Get<Pather>("Pather");
        Obstacle obstacle = Play.Get<Obstacle>("Obstacle");
        Play.Do("wait 1.5");
        // After 1.5 s the obstacle's hull has four points, each 3.5 from the centre line in x.
        Assert.Equal(4, obstacle.convexHull.Count);
        Assert.All(obstacle.convexHull, p => Assert.Equal(3.5f, Mathf.Abs(p.x), 3));
        Path path = pather.path;
        Assert.True(path.points.Count >= 3);
        for (int i = 0; i + 1 < path.points.Count; i++)
        {
            Vector2 a = pather.graph[path.points[i].a][path.points[i].b].position, b = pather.graph[path.points[i + 1].a][path.points[i + 1].b].position;
            // No segment of the path may cross the pather's layer.
            Assert.False(Physics2D.Linecast(a, b, pather.layer));
        }
        Vector2 from = pather.graph[0][0].position, to = pather.graph[pather.graph.Count - 1][0].position;
        // The path must be at least 0.5 longer than the straight line from the first node to the
        // last.
        Assert.True(path.length > (to - from).magnitude + 0.5f);
        Play.Do("wait 4");
        Assert.True(Mathf.Abs(pather.transform.position.z) > 1);

        // The 1.1 s wait brings the total to 6.6 s so Space clears the splash. The player then
        // walks into the obstacle.
        Play.Do("wait 1.1", "press Space", "face Obstacle", "hold W", "wait 7.5", "release W", "wait 1");
        Vector3 stood = pather.transform.position;
        Play.Do("wait 1");
        // Once the player cannot be reached, the path is null and the pather does not move.
        Assert.Null(pather.path);
        Assert.Equal(stood, pather.transform.position);
    }

    [Fact]
    public void TheAvoiderWalksTowardTheFarthestHit()
    {
        Play.Start("main");
        Transform avoider = Named("Avoider").transform;
        localAvoidance la = Play.Get<localAvoidance>("Scanner");
        Play.Do("wait 0.02");
        float before = (la.targetPos - avoider.position).magnitude;
        // The first target lies between 0.1 and the scanner's range. After 3 s the avoider must be
        // closer to it.
        Assert.InRange(before, 0.1f, la.range);
        Play.Do("wait 3");
        Assert.True((la.targetPos - avoider.position).magnitude < before);
    }

    [Fact]
    public void FollowersTrackThePlayerAndTheMinimapSwapsAndZooms()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "face Broken Wire", "hold W", "wait 0.5", "release W");
        Vector3 player = globalVars.PLY.transform.position;
        // The minimap camera sits 50 above the player. The marker is at height 40 and the ground
        // collider at −3.
        Assert.Equal(player + new Vector3(0, 50, 0), Named("MinimapCamera").transform.position);
        Assert.Equal(new Vector3(player.x, 40, player.z), Named("PlayerMarker").transform.position);
        Assert.Equal(new Vector3(player.x, -3, player.z), Named("GroundCollider").transform.position);
        Play.Do("press M");
        Assert.True(Named("MapBig").activeSelf);
        Assert.False(Named("MapSmall").activeSelf);
        Camera map = Play.Get<minimap>("Minimap").cam;
        // One notch up gives 24 and two down give 36. This fits a step of 6 from a size of 30.
        Play.Do("scroll 1");
        Assert.Equal(24, map.orthographicSize);
        Play.Do("scroll -1", "scroll -1");
        Assert.Equal(36, map.orthographicSize);
    }
}
