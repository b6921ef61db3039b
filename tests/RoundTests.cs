/*
 * Checks the round's countdown, its end and the pause menu in the main scene, with each test
 * starting 1.1 s into play so that the birds and the idle ball exist. Tests press at the pause
 * button's spot (-2, -4) and at menu entries, or send messages to named objects. They then compare
 * scene objects, Global state, Time.timeScale and the printed ad log.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 and 11: the timer and game over, and the pause menu, in scene6.</summary>
public class RoundTests : PlayerTest
{
    public RoundTests()
    {
        Start(Global.MainScene);
        Do("wait 1.1");
    }

    [Fact]
    public void TheTimerCountsDownEachSecondThenGameOverLeadsToTheSummary()
    {
        // The score is set so the summary scene can be checked for 7.
        Global.score = 7;
        var shown = new List<string> { Text("TimerText") };
        // Polls in 0.1 s steps and records each new timer text until the state leaves running.
        while (Global.gameState == Global.GameState.running)
        {
            Do("wait 0.1");
            if (Text("TimerText") != shown.Last()) shown.Add(Text("TimerText"));
        }
        // Builds every text from 02:00 down to 00:00, for example 75 s as 01:15; shown must match
        // that list from its first entry on, so no second is skipped or repeated.
        IEnumerable<string> all = Enumerable.Range(0, 121).Reverse().Select(s => string.Format("{0:00}:{1:00}", s / 60, s % 60));
        Assert.Equal(all.SkipWhile(s => s != shown[0]), shown);
        Do("wait 0.02");
        // Shortly after the end, the balls and the score panel are gone and the slingshot's down
        // flag is set.
        Assert.Null(Find("BallIdle") ?? Find("Ball2") ?? Find("ScorePanel"));
        Assert.True(Find("Slingshot").GetComponent<Animator>().GetBool("down"));
        Assert.Equal(("time_out", Vector3.zero), (Find("TimeOutDisplay").GetComponent<SpriteRenderer>().sprite.name, Find("TimeOutDisplay").transform.position));
        // The scene stays main for 1.9 s more and has switched to the summary within another 0.8
        // s.
        Do("wait 1.9");
        Assert.Equal(Global.MainScene, Engine.scene);
        Do("wait 0.2", "wait 0.6");
        Assert.Equal(Global.SumaryScene, Engine.scene);
        Assert.Equal("7", Text("ScoreSum"));
    }

    [Fact]
    public void AtGameOverBirdsInViewSpeedUpAndTheOthersGo()
    {
        // The bird at x = 2.9 stays through game over with its speed raised to 10, and the one at
        // 3.1 is removed; 0.2 s later none are left.
        GameObject[] birds = Birds();
        birds[0].transform.position = new Vector3(2.9f, 3, 0);
        birds[0].GetComponent<BirdController>().speed = 2;
        birds[1].transform.position = new Vector3(3.1f, 3, 1);
        Do("send GameStateController GameOver", "wait 0.02");
        Assert.Equal(new[] { birds[0] }, Birds());
        Assert.Equal(10, birds[0].GetComponent<BirdController>().speed);
        Do("wait 0.2");
        Assert.Empty(Birds());
    }

    [Fact]
    public void PauseStopsTimeAndDimsTheSceneAndResumeRestoresIt()
    {
        // Presses and releases at the pause button's position.
        Do("press -2 -4", "release");
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.Equal((Global.GameState.pause, 0f), (Global.gameState, Time.timeScale));
        // Pause raises the canvas sort order to 40, greys the background and shows the banner.
        Assert.Equal(40, Find("Canvas").GetComponent<Canvas>().sortingOrder);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Find("Background").GetComponent<UnityEngine.UI.Image>().color);
        Assert.Contains("ad: banner shown", Printed());
        string timer = Text("TimerText");
        Vector3 bird = Birds()[0].transform.position;
        // Two and a half seconds at time scale 0, followed by a second Pause message, leave the
        // timer, the first bird and the bird count unchanged.
        Do("wait 2.5", "send PauseButton Pause");
        Assert.Equal((timer, bird, 2), (Text("TimerText"), Birds()[0].transform.position, Birds().Length));
        Assert.False(Find("BallIdle").activeSelf && Find("Ball2").activeSelf);
        // Pressing at (0, 1.5) resumes the game and undoes each of those changes.
        Do("press 0 1.5", "release");
        Assert.False(Find("PauseMenu").activeSelf);
        Assert.Equal((Global.GameState.running, 1f), (Global.gameState, Time.timeScale));
        Assert.Equal(0, Find("Canvas").GetComponent<Canvas>().sortingOrder);
        Assert.Equal(Color.white, Find("Background").GetComponent<UnityEngine.UI.Image>().color);
        Assert.Contains("ad: banner hidden", Printed());
        Do("wait 1");
        Assert.NotEqual(bird, Birds()[0].transform.position);
        Assert.NotEqual(timer, Text("TimerText"));
    }

    [Fact]
    public void ReplayRestartsTheRoundAndHomeGoesToTheIntro()
    {
        Global.score = 5;
        // The entry at (0, 0.5) replays, resetting score and restarting the timer at 02:00; the
        // entry at (0, -0.5) goes to the intro with time at normal speed.
        Do("press -2 -4", "release", "press 0 0.5", "release", "wait 0.02");
        Assert.Equal((Global.MainScene, 0, Global.GameState.running, 1f), (Engine.scene, Global.score, Global.gameState, Time.timeScale));
        Assert.Equal("02:00", Text("TimerText"));
        Do("press -2 -4", "release", "press 0 -0.5", "release", "wait 0.02");
        Assert.Equal((Global.IntroScene, 1f), (Engine.scene, Time.timeScale));
    }

    [Fact]
    public void PauseAfterGameOverDoesNothingAndPauseControllerPausesWithoutTheBanner()
    {
        // When the state is over, pressing pause opens nothing and time keeps running.
        Global.gameState = Global.GameState.over;
        Do("press -2 -4", "release");
        Assert.False(Find("PauseMenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Global.gameState = Global.GameState.running;
        // Clears the log, so the check below sees only output from the Pause message, which opens
        // the menu without printing a banner line.
        Printed();
        Do("send PauseButton Pause");
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("banner", Printed());
    }
}
