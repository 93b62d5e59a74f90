using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BenchmarkTests
{
    static int Floors() => GameObject.FindGameObjectsWithTag("floor").Length;

    [Fact]
    public void NodesSpreadTilesUntilTheTargetThenTimeStopsAndTheResultShows()
    {
        Play.Start("benchmark");
        Play.Do("wait 1.5");
        RectTransform bar = GameObject.Find("ProgressBar").GetComponent<RectTransform>();
        Assert.InRange(bar.sizeDelta.x, 1, 799);
        Assert.Equal("Generating...", Play.Get<Text>("Status").text);
        Play.Do("wait 7.5");
        Assert.Equal(0, Time.timeScale);
        // The run may go past 2000 tiles by up to 100, yet each tile must sit in its own cell, as
        // the set check below asserts.
        Assert.InRange(Floors(), 2000, 2100);
        var cells = new HashSet<Vector3>();
        foreach (GameObject floor in GameObject.FindGameObjectsWithTag("floor")) Assert.True(cells.Add(floor.transform.position));
        Assert.Equal(800, bar.sizeDelta.x);
        Match result = Regex.Match(Play.Get<Text>("Status").text, @"^Result: It took <b>(\d+\.\d\d)</b> seconds to generate 2000 level tiles\.$");
        Assert.True(result.Success);
        Assert.True(float.Parse(result.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > 0);
        Play.Do("press I");
        Assert.Equal(Floors().ToString(), Engine.log[Engine.log.Count - 1]);
    }

    [Fact]
    public void TimeScaleKeysAndTileCount()
    {
        Play.Start("benchmark");
        Play.Do("wait 0.1", "press UpArrow", "hold K", "press UpArrow", "press UpArrow");
        Assert.Equal(2, Time.timeScale);
        Play.Do("press DownArrow", "release K");
        // With K held, DownArrow takes the scale from 2 to 1.5, a step of 0.5.
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal("\n\n\n<b>Timescale = 1.5</b>", Play.Get<Text>("TimeScale").text);
        Play.Do("press I");
        // The shown tile count is 15 less than the number of objects tagged floor.
        Assert.Equal("\n\n\n\n\n<b>Tile count = " + (Floors() - 15) + "</b>", Play.Get<Text>("Tiles").text);
    }
}
