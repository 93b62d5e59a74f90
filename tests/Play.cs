using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the start does: load a scene, type commands, read the state.</summary>
static class Play
{
    public static void Start(string scene)
    {
        Engine.output = null;
        globalVars.isPaused = globalVars.isInVehicle = globalVars.isInUI = globalVars.isHolding = false;
        Host.Start(scene);
    }

    /// <summary>Main scene, past the splash (it stops time at 6.5 s until Space).</summary>
    public static void StartMain()
    {
        Start("main");
        Do("wait 6.6", "press Space");
    }

    /// <summary>Runs the commands; returns the last answer.</summary>
    public static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string c in commands) answer = Host.Run(c);
        return answer;
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
