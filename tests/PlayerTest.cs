using System;
using System.IO;
using AssemblyCSharp;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player on a scene as a new run would (the game's static state cleared,
/// saved preferences in a folder of the tests' own), types its commands and reads what it printed.
/// </summary>
public abstract class PlayerTest
{
    readonly StringWriter output = new StringWriter();
    Player player;

    protected PlayerTest()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "game-tests-config"));
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Global.gameState = Global.GameState.intro;
        Global.score = Global.bestScore = Global.game_over_time = 0;
        Global.addScore = 1;
        Ads.bannerView = null;
        Ads.interstitial = null;
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Engine.Pointer(Vector3.zero, false);
    }

    protected void Start(string scene) { player = new Player(scene); }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) player.Command(command);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static GameObject Find(string name) { return Player.Object(name); }

    protected static GameObject[] Birds() { return GameObject.FindGameObjectsWithTag("Bird"); }

    protected static string Text(string name) { return Player.Drawn(Find(name)); }

    protected static void Near(float expected, float actual, float within = 0.01f)
    {
        Assert.InRange(actual, expected - within, expected + within);
    }
}
