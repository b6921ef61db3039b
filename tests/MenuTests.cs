/*
 * Checks the intro, summary and ad flow: each fact starts a scene, waits past a timed reveal or
 * presses and releases at the world points where buttons sit, then checks active flags, sprite
 * names, animator bools, the loaded scene and printed sound, ad and intent lines. Global.score,
 * Global.bestScore and PlayerPrefs are set directly around Start calls, so several checks are
 * about state that outlives a scene load. Ads.bannerView and Ads.interstitial are compared by
 * reference to tell a kept ad from a new one.
 */
using AssemblyCSharp;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2 and 12 to 17: intro, summary, best score, replay, share, rate and ads.</summary>
public class MenuTests : PlayerTest
{
    [Fact]
    public void TheIntroRevealsItsUiWithSoundHalfASecondIn()
    {
        Start(Global.IntroScene);
        // The UI and its sound must appear between 0.45 and 0.55 s into the intro.
        Do("wait 0.45");
        Assert.False(Find("UIGroup").activeSelf);
        Assert.DoesNotContain("sound: intro", Printed());
        Do("wait 0.1");
        Assert.True(Find("UIGroup").activeSelf);
        Assert.Contains("sound: intro", Printed());
    }

    [Fact]
    public void PlayLoadsTheGameOnlyWhenReleasedOnTheButton()
    {
        Start(Global.IntroScene);
        Do("wait 0.6", "press 0 -1");
        Assert.Equal("play_down", Find("PlayArt").GetComponent<SpriteRenderer>().sprite.name);
        // Releasing away from the button, at (2, 2), loads nothing and puts the normal art back.
        Do("move 2 2", "release", "wait 1");
        Assert.Equal("play", Find("PlayArt").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Find("UIGroup").GetComponent<Animator>().GetBool("hide"));
        Do("press 0 -1", "release");
        Assert.Equal("play", Find("PlayArt").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("UIGroup").GetComponent<Animator>().GetBool("hide"));
        // The scene must change between 0.45 and 0.55 s after the release on the button.
        Do("wait 0.45");
        Assert.Equal(Global.IntroScene, Engine.scene);
        Do("wait 0.1");
        Assert.Equal(Global.MainScene, Engine.scene);
    }

    [Fact]
    public void TheSummaryShowsTheBarThenTheButtonsAndTheRoundsScore()
    {
        Global.score = 42;
        Start(Global.SumaryScene);
        Do("wait 0.45");
        Assert.False(Find("SumaryBar").activeSelf);
        Do("wait 0.1");
        Assert.True(Find("SumaryBar").activeSelf);
        Assert.False(Find("Buttons").activeSelf);
        Do("wait 0.5");
        Assert.True(Find("Buttons").activeSelf);
        Assert.Equal("42", Text("ScoreSum"));
    }

    [Fact]
    public void OnlyAStrictlyHigherScoreIsSavedAsTheBestWhichOutlivesARestart()
    {
        PlayerPrefs.SetInt("BestScore", 30);
        PlayerPrefs.Save();
        Global.score = 42;
        Start(Global.SumaryScene);
        Do("wait 0.6");
        Assert.Equal("42", Text("BestScore"));
        Assert.True(Find("ColorfulBackground").activeSelf);
        Assert.Contains("sound: win", Printed());
        // Clearing the in-memory best makes the second run read 42 back from PlayerPrefs; 42 is
        // not above 42, so no background or win sound follows.
        Global.bestScore = 0;
        Assert.Equal(42, PlayerPrefs.GetInt("BestScore", 0));
        Start(Global.SumaryScene);
        Do("wait 0.6");
        Assert.Equal("42", Text("BestScore"));
        Assert.False(Find("ColorfulBackground").activeSelf);
        Assert.DoesNotContain("sound: win", Printed());
    }

    [Fact]
    public void EverySecondReplayShowsTheInterstitialAndPlayShowsNone()
    {
        for (int replay = 1; replay <= 2; replay++)
        {
            Start(Global.SumaryScene);
            // Replay sits at (-1.8, -2); the first replay shows no interstitial and the second
            // does, and both load the main scene by 0.55 s.
            Do("wait 1.1", "press -1.8 -2", "release", "wait 0.45");
            Assert.Equal(replay == 2, Printed().Contains("ad: interstitial shown"));
            Do("wait 0.1");
            Assert.Equal(Global.MainScene, Engine.scene);
        }
        Printed(); // the replay's scene load destroys the shown interstitial for a new one
        Start(Global.SumaryScene);
        // Switched to Play, the same button loads the game without an ad and with game_over_time
        // at 0.
        Find("Replay").GetComponent<SumaryButtonController>().label = SumaryButtonController.ButtonLabel.Play;
        Do("wait 1.1", "press -1.8 -2", "release", "wait 0.55");
        Assert.Equal((Global.MainScene, 0), (Engine.scene, Global.game_over_time));
        Assert.DoesNotContain("interstitial", Printed());
    }

    [Fact]
    public void ShareStartsASendIntentAndRateOpensTheMarket()
    {
        Start(Global.SumaryScene);
        // Share sits at (0, -2) and rate at (1.8, -2), both pressed once the buttons are up at 1.1
        // s.
        Do("wait 1.1", "press 0 -2", "release");
        Assert.Contains("intent started: setAction(android.content.Intent.ACTION_SEND) setType(text/plain) "
            + "putExtra(android.content.Intent.EXTRA_SUBJECT, " + Global.GameName + ") putExtra(android.content.Intent.EXTRA_TEXT, ", Printed());
        Do("press 1.8 -2", "release");
        Assert.Contains("open: market://details?id=" + Global.PackageName, Printed());
    }

    [Fact]
    public void TheBannerIsRequestedOnceAndEachSceneShowsOrHidesIt()
    {
        Start(Global.IntroScene);
        Do("wait 0.02");
        BannerView banner = Ads.bannerView;
        InterstitialAd interstitial = Ads.interstitial;
        Assert.True(interstitial.IsLoaded());
        Assert.Contains("ad: banner shown", Printed());
        Start(Global.MainScene);
        Do("wait 0.02");
        Assert.Same(banner, Ads.bannerView);
        Assert.Same(interstitial, Ads.interstitial);
        Assert.Contains("ad: banner hidden", Printed());
        // Delayed by 2 s, the interstitial is not shown at 1.9 s but is by 2.1 s, and the plain
        // call right after must add no second shown line.
        Do("send Ads ShowInterstitial 2", "wait 1.9");
        Assert.DoesNotContain("interstitial", Printed());
        Do("wait 0.2", "send Ads ShowInterstitial");
        Assert.Single(Printed().Split("\n"), l => l == "ad: interstitial shown");
        Start(Global.SumaryScene);
        Assert.Same(banner, Ads.bannerView);
        Assert.NotSame(interstitial, Ads.interstitial);
        // Destroying the ads must print the banner's line right before the interstitial's.
        Ads.DestroyAds();
        Assert.Contains("ad: banner destroyed\nad: interstitial destroyed", Printed());
    }
}
