/*
 * Drives the main scene through a scripted player and checks the results. Each test gets a fresh
 * run from the base constructor and Start, advances time and pointer input with Do commands, then
 * asserts on scene objects, the static Global fields and the printed sound log. Most tests wait
 * about 1.1 seconds first, because Birds() is still empty before roughly one second. BirdAt and
 * ShootUp give the hit and miss tests a fixed bird position and a fixed pull. Several tests send
 * OnCollisionEnter2D directly with a hand-built Collision2D, so scoring happens without a flight.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3 to 9: start of play, birds, pull, back, shot, hit and miss, in scene6.</summary>
public class PlayTests : PlayerTest
{
    public PlayTests()
    {
        // Every test begins in the main scene, after the base constructor has reset the statics
        // and seeded Random with 7.
        Start(Global.MainScene);
    }

    /// <summary>A bird held still at (x, y), after the slingshot has risen and the first birds come.</summary>
    static BirdController BirdAt(float x, float y)
    {
        // Takes the first bird found by tag, so callers must have waited past the first spawn or
        // indexing an empty array fails.
        GameObject bird = Birds()[0];
        bird.transform.position = new Vector3(x, y, bird.transform.position.z);
        // Zeroing speed keeps the bird at the chosen point, so the later shot or collision meets
        // it there; z is kept as spawned.
        bird.GetComponent<BirdController>().speed = 0;
        return bird.GetComponent<BirdController>();
    }

    /// <summary>
    /// Presses on the resting ball at (0, -2.3), pulls straight down to y = -3.8 and lets go, a
    /// pull whose shot travels along x = 0.
    /// </summary>
    void ShootUp() { Do("press 0 -2.3", "move 0 -3.8", "release"); }

    [Fact]
    public void PlayStartsRunningWithThePanelsInTheirCorners()
    {
        // At 0.02 s the timer already reads two minutes but the idle ball is still hidden; it
        // appears by the one-second mark checked below.
        Do("wait 0.02");
        Assert.Equal("02:00", Text("TimerText"));
        Assert.False(Find("BallIdle").activeSelf);
        Do("wait 1");
        Assert.Equal(Global.GameState.running, Global.gameState);
        // Score starts at 0, the multiplier at 1, and time runs at normal speed.
        Assert.Equal((0, 1f, 1f), (Global.score, Global.addScore, Time.timeScale));
        Assert.Equal("0", Text("Score"));
        Assert.True(Find("BallIdle").activeSelf);
        Assert.False(SlingShotController.isAnimation);
        Assert.Equal(new Vector3(2.5f, -4.5f, 0), Find("ScorePanel").transform.position);
        Assert.Equal(new Vector3(-2, -4, 0), Find("PauseButton").transform.position);
        // For the timer only the region is checked: left of centre and above y = 4.
        Assert.True(Find("TimerText").transform.position.x < 0 && Find("TimerText").transform.position.y > 4);
    }

    [Fact]
    public void BirdsComeInPairsFromOffTheViewFacingTheirWay()
    {
        // Birds are absent at 0.95 s and present at 1.05 s, so the first spawn falls between these
        // two waits.
        Do("wait 0.95");
        Assert.Empty(Birds());
        Do("wait 0.1");
        GameObject[] birds = Birds();
        Assert.Equal(2, birds.Length);
        // One bird of the pair sits at z 0 and the other at z 1.
        Assert.Equal(new[] { 0f, 1f }, birds.Select(b => b.transform.position.z).OrderBy(z => z));
        foreach (GameObject bird in birds)
        {
            BirdController controller = bird.GetComponent<BirdController>();
            Vector3 p = bird.transform.position;
            Assert.InRange(Mathf.Abs(p.x), 5.7f, 6);
            // A bird on the left must have positive speed and a bird on the right negative speed,
            // so each moves toward the view.
            Assert.True(p.x < 0 == controller.speed > 0);
            Assert.InRange(Mathf.Abs(controller.speed), 2, 5);
            Assert.InRange(p.y, 3, 3.5f);
            Assert.InRange(Mathf.Abs(bird.transform.localScale.x), 0.9f, 1.1f);
            // The sign of the x scale matches the sign of speed, so the sprite faces its direction
            // of travel.
            Assert.True(bird.transform.localScale.x > 0 == controller.speed > 0);
        }
        // Over ten further seconds the live count stays between 2 and 5, so spawning and removal
        // stay in balance.
        for (int i = 0; i < 10; i++)
        {
            Do("wait 1");
            Assert.InRange(Birds().Length, 2, 5);
        }
    }

    [Fact]
    public void BirdTurnsBackMirroredFourUnitsPastAnEdgeAndIgnoresPushes()
    {
        Do("wait 1.1");
        BirdController bird = Birds()[0].GetComponent<BirdController>();
        bird.speed = 3;
        bird.transform.localScale = new Vector3(1, 1, 1);
        // Placed just past x = 7 while moving right; after one short wait the bird has flipped
        // speed and scale and sits between 6.4 and 6.5.
        bird.transform.position = new Vector3(6.99f, 3, 0);
        Do("wait 0.02");
        Assert.True(bird.speed < 0 && bird.transform.localScale.x < 0);
        Assert.InRange(bird.transform.position.x, 6.4f, 6.5f);
        // The same check at the left side, just past x = -7, turns it back to positive speed and
        // scale.
        bird.transform.position = new Vector3(-7.01f, 3, 0);
        Do("wait 0.02");
        Assert.True(bird.speed > 0 && bird.transform.localScale.x > 0);

        // Makes the body dynamic, then pushes and spins it; 0.1 s later velocity, rotation and
        // height must be back at their set values, so an unhit bird is held on its flight line.
        Rigidbody2D body = bird.GetComponent<Rigidbody2D>();
        body.isKinematic = false;
        body.velocity = new Vector2(0, -20);
        body.angularVelocity = 90;
        bird.transform.rotation = Quaternion.Euler(0, 0, 30);
        Do("wait 0.1");
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0, bird.transform.rotation.eulerAngles.z);
        Assert.Equal(3, bird.transform.position.y);
    }

    [Fact]
    public void PullingAttachesTheBandAndTheFlippedPadFollowsTheBall()
    {
        // Pressing on the idle ball hides it and shows Ball2, the ball that follows the pointer.
        Do("wait 1.1", "press 0 -2.3");
        Assert.False(Find("BallIdle").activeSelf);
        Assert.True(Find("Ball2").activeSelf);
        Do("move 0.5 -3.5");
        Near(0.5f, Find("Ball2").transform.position.x);
        Near(-3.5f, Find("Ball2").transform.position.y);
        Assert.True(Find("Band").GetComponent<BandDraggingController>().attached);
        Transform pad = Find("Pad").transform;
        Near(0.5f, pad.position.x);
        // The pad follows the ball in x and hangs ball_distance below it.
        Near(-3.5f - Global.ball_distance, pad.position.y);
        Assert.Equal("pad_2", pad.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, pad.localScale.y);
        Vector3 left = Find("LeftBand").transform.position;
        // Each band piece sits midway between two points: for the left one x is (-0.8 + 0.1) / 2 =
        // -0.35 and y lies midway between -2.5 and the pad height.
        Near((-0.8f + 0.1f) / 2, left.x);
        Near((-2.5f + pad.position.y) / 2, left.y);
        Near((0.8f + 0.9f) / 2, Find("RightBand").transform.position.x);
        // Moving up to y = -2.0 switches the pad to the pad_0 sprite with a y scale of -1; across
        // all these moves the drag sound prints only once.
        Do("move 0 -2.0");
        Assert.Equal("pad_0", pad.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(-1, pad.localScale.y);
        Assert.Single(Printed().Split("\n"), l => l == "sound: drag");
        // At y = -1.9 the band lets go, and Ball2 keeps following the pointer on its own.
        Do("move 0 -1.9");
        Assert.False(Find("Band").GetComponent<BandDraggingController>().attached);
        Near(-1.9f, Find("Ball2").transform.position.y);
    }

    [Fact]
    public void AShortPullEasesTheBallBackWithoutReload()
    {
        // A pull to (0.4, -3.2) is short enough that release gives no velocity; within a second
        // the idle ball is back, noReload is set and no whoosh plays.
        Do("wait 1.1", "press 0 -2.3", "move 0.4 -3.2", "release");
        Assert.True(Find("Ball2").activeSelf);
        Assert.Equal(Vector2.zero, Find("Ball2").GetComponent<Rigidbody2D>().velocity);
        Do("wait 1");
        Assert.False(Find("Ball2").activeSelf);
        Assert.True(Find("BallIdle").activeSelf);
        Assert.True(Find("BallReload").GetComponent<Animator>().GetBool("noReload"));
        Assert.DoesNotContain("whoosh", Printed());
    }

    [Fact]
    public void AReleaseWithTheBandLetGoGoesBackEvenFromFarBelow()
    {
        // Once the band has detached, a release returns the ball instead of shooting, even with
        // the pointer back down at -1.6.
        Do("wait 1.1", "press 0 -2.3", "move 0 -1.5", "move 0 -1.6", "release");
        Assert.Equal(Vector2.zero, Find("Ball2").GetComponent<Rigidbody2D>().velocity);
        Do("wait 1");
        Assert.True(Find("BallIdle").activeSelf);
    }

    [Fact]
    public void AShotFliesAwayFromThePivotsWithTheBlurShrinkingTowardTheEdge()
    {
        Do("wait 1.1", "press 0 -2.3", "move 0.6 -3.8", "release");
        GameObject ball = Find("Ball2");
        // Pulling to (0.6, -3.8) gives the direction (-1.2, 2.6), normalised here, and the ball
        // leaves at 15 units per second along it.
        Vector2 direction = new Vector2(-1.2f, 2.6f) * (1 / new Vector2(1.2f, 2.6f).magnitude);
        Near(15 * direction.x, ball.GetComponent<Rigidbody2D>().velocity.x);
        Near(15 * direction.y, ball.GetComponent<Rigidbody2D>().velocity.y);
        // Rotation z is the direction's angle from the x axis less 90 degrees: about 114.8 - 90 =
        // 24.8 here.
        Near(Vector2.Angle(Vector2.right, direction) - 90, ball.transform.rotation.eulerAngles.z);
        Assert.True(ball.GetComponent<CircleCollider2D>().enabled);
        Assert.True(Find("Blur").activeSelf);
        // In flight the ball sprite is fully transparent while the Blur object is active.
        Assert.Equal(0, ball.GetComponent<SpriteRenderer>().color.a);
        Assert.False(Find("Band").GetComponent<BandDraggingController>().attached);
        Near(-3, Find("Debug").transform.position.x);
        Near(1.95f, Find("Debug").transform.position.y, 0.05f);
        Assert.Contains("sound: whoosh", Printed());
        // The Blur scale read at 0.05 s must shrink by at least 0.05 over the next 0.1 s but stay
        // above 0.1.
        Do("wait 0.05");
        float scale = Find("Blur").transform.localScale.x;
        Do("wait 0.1");
        Assert.InRange(Find("Blur").transform.localScale.x, 0.1f, scale - 0.05f);
    }

    [Fact]
    public void AHitScoresShowsThePopupAndFeathersAndTheBirdFallsAway()
    {
        Do("wait 1.1");
        // The bird is held at (0, 2), on the straight-up path that ShootUp gives.
        BirdController bird = BirdAt(0, 2);
        bird.type = Global.BirdType.normal;
        ShootUp();
        Do("wait 0.4");
        Assert.Equal(1, Global.score);
        // One hit adds 1 to score and raises the multiplier from 1 by a third, to about 1.3333.
        Near(1.3333f, Global.addScore, 0.0001f);
        Assert.Equal("1", Text("Score"));
        Assert.Equal("+1", Player.Drawn(Find("ScoreUpText")));
        // The popup sits 3 - 1.4 above the hit height of 2, at 3.6, checked to three decimals.
        Assert.Equal(2 + 3 - 1.4f, Find("ScoreUp(Clone)").transform.position.y, 3);
        Assert.InRange(Engine.sceneObjects.Count(o => o.name == "Feather(Clone)"), 2, 3);
        Assert.False(Find("Wings").activeSelf || Find("Eye").activeSelf);
        Assert.True(Find("BallIdle").activeSelf);
        Assert.False(Find("BallReload").GetComponent<Animator>().GetBool("noReload"));
        // The beat sound is printed and then scream, on consecutive lines.
        Assert.Contains("sound: beat\nsound: scream", Printed());
        Assert.NotEqual(0, bird.transform.rotation.eulerAngles.z);
        // After three more seconds the popup, the feathers and the hit bird are all gone.
        Do("wait 3");
        Assert.Null(Find("ScoreUp(Clone)"));
        Assert.DoesNotContain(Engine.sceneObjects, o => o.name == "Feather(Clone)");
        Assert.DoesNotContain(bird.gameObject, Birds());
    }

    [Fact]
    public void TheMultiplierAddsItsWholePartAndStopsGrowingAtSeven()
    {
        Do("wait 1.1");
        BirdController bird = BirdAt(0, 3);
        GameObject ball = Find("Ball2");
        // A hand-built collision from Ball2 at (0, 3) scores a hit without any flight.
        var hit = new Collision2D { gameObject = ball, contacts = new[] { new ContactPoint2D { point = new Vector2(0, 3) } } };
        // With the multiplier at 1.99, a hit adds only its whole part, 1.
        Global.addScore = 1.99f;
        bird.gameObject.SendMessage("OnCollisionEnter2D", hit);
        Do("wait 0.02");
        Assert.Equal((1, "+1"), (Global.score, Player.Drawn(Find("ScoreUpText"))));
        Global.addScore = 6.9f;
        // From 6.9 a hit adds 6 and raises the multiplier by a third, to about 7.2333; the next
        // hit adds 7 and leaves it there, so score ends at 1 + 6 + 7 = 14.
        BirdAt(0, 3).gameObject.SendMessage("OnCollisionEnter2D", hit);
        Near(7.2333f, Global.addScore, 0.0001f);
        Birds().Last().SendMessage("OnCollisionEnter2D", hit);
        Assert.Equal(1 + 6 + 7, Global.score);
        Near(7.2333f, Global.addScore, 0.0001f);
    }

    [Fact]
    public void EachBirdTypeSpinsItsOwnWayWhenHit()
    {
        Do("wait 1.1");
        // The contact at x = 0.5 is off the centre of a bird held at x = 0.
        var hit = new Collision2D { gameObject = Find("Ball2"), contacts = new[] { new ContactPoint2D { point = new Vector2(0.5f, 3) } } };
        BirdController bird = BirdAt(0, 3);
        // A physics bird has rotation z back at 0 after 0.2 s.
        bird.type = Global.BirdType.physics;
        bird.gameObject.SendMessage("OnCollisionEnter2D", hit);
        Do("wait 0.2");
        Assert.Equal(0, bird.transform.rotation.eulerAngles.z);
        bird = Birds()[1].GetComponent<BirdController>();
        bird.type = Global.BirdType.fixedAngle;
        bird.transform.localScale = new Vector3(1, 1, 1);
        bird.transform.position = new Vector3(0, 3, 0);
        bird.gameObject.SendMessage("OnCollisionEnter2D", hit);
        // A right-facing fixed-angle bird is turned to 120 degrees at once, then ends between 300
        // and 360 within two seconds.
        Assert.Equal(120, bird.transform.rotation.eulerAngles.z, 3);
        Do("wait 2");
        Assert.InRange(bird.transform.rotation.eulerAngles.z, 300, 360);
    }

    [Fact]
    public void AMissReturnsTheBallAndResetsTheMultiplier()
    {
        Do("wait 1.1");
        // A multiplier of 2.9 is below the 3 used in the next test, so this miss only resets it to
        // exactly 1 and prints no chuckle.
        Global.addScore = 2.9f;
        ShootUp();
        // The ball is still flying at 0.5 s and has returned by 0.85 s.
        Do("wait 0.5");
        Assert.True(Find("Ball2").activeSelf);
        Do("wait 0.35");
        Assert.True(Find("BallIdle").activeSelf);
        Assert.Equal(1f, Global.addScore);
        Assert.DoesNotContain("chuckle", Printed());
    }

    [Fact]
    public void AfterSevenHitsInARowAMissMakesTheFlyingBirdsLaughForASecond()
    {
        Do("wait 1.1");
        // At a multiplier of 3, a miss activates the second child of each flying bird's first
        // child and prints one chuckle per bird; a second later all of these are inactive again.
        Global.addScore = 3;
        ShootUp();
        Do("wait 0.7");
        Assert.All(Birds(), b => Assert.True(b.transform.GetChild(0).GetChild(1).gameObject.activeSelf));
        Assert.Equal(Birds().Length, Printed().Split('\n').Count(l => l == "sound: chuckle"));
        Do("wait 1");
        Assert.All(Birds(), b => Assert.False(b.transform.GetChild(0).GetChild(1).gameObject.activeSelf));
    }
}
