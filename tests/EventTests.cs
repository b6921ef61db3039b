/*
 * Checks animation events and developer components by starting a scene through the PlayerTest base
 * and driving it with Do commands: wait advances game time, send delivers a message with an
 * optional argument to a named object, add attaches a component by type name, and press, move and
 * release work the pointer at world points. Printed gives the text output that the checks split
 * into lines, and a bare call drops what came before so later checks see only new lines.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18 to 27: animation events fired with send, and the developer components attached with add.</summary>
public class EventTests : PlayerTest
{
    /// <summary>
    /// Counts output lines equal to the whole text given, so a longer line that merely contains it
    /// is not counted.
    /// </summary>
    int Lines(string line) { return Printed().Split("\n").Count(l => l == line); }

    [Fact]
    public void SlingshotEventsFreeTheBandShowTheBallAndEndTheAnimation()
    {
        Start(Global.MainScene);
        Do("wait 0.5", "send Slingshot EndAnimationDown");
        Assert.False(SlingShotController.isAnimation);
        Assert.False(Find("BallIdle").activeSelf);
        Do("send Slingshot EnableBallIdle");
        Assert.True(Find("BallIdle").activeSelf);
        Do("send Slingshot DisableBallIdle");
        Assert.False(Find("BallIdle").activeSelf);
        SlingShotController.isAnimation = true;
        Do("send Slingshot EndAnimationUp", "send Slingshot SetDown");
        Assert.True(Find("BallIdle").activeSelf && !SlingShotController.isAnimation);
        Assert.True(Find("Slingshot").GetComponent<Animator>().GetBool("down"));
        // The pad's height before the band is freed; 0.2 s later the pad must have fallen below it
        // under gravity.
        float y = Find("Pad").transform.position.y;
        Do("send Slingshot SetFreeBand", "wait 0.2");
        Assert.False(Find("Pad").GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(Find("Pad").transform.position.y < y);
    }

    [Fact]
    public void ThePadBouncesOnlyAfterASecondAndWhileItIsSlow()
    {
        Start(Global.MainScene);
        Rigidbody2D pad = Find("Pad").GetComponent<Rigidbody2D>();
        // At 0.9 s the bounce is still refused and the velocity stays zero; by 1.1 s a direction
        // of -1 sets (0, -1.5).
        Do("wait 0.9", "send Slingshot switchBandIdleState 1");
        Assert.Equal(Vector2.zero, pad.velocity);
        Do("wait 0.2", "send Slingshot switchBandIdleState -1");
        Assert.Equal(new Vector2(0, -1.5f), pad.velocity);
        // Speed sqrt(0.3² + 0.41²) ≈ 0.508 is too fast to bounce, while (0.3, 0.4) at speed 0.5
        // bounces up to (0, 1.5), so the limit lies between the two.
        pad.velocity = new Vector2(0.3f, 0.41f);
        Do("send Slingshot switchBandIdleState 1");
        Assert.Equal(new Vector2(0.3f, 0.41f), pad.velocity);
        pad.velocity = new Vector2(0.3f, 0.4f);
        Do("send Slingshot switchBandIdleState 1");
        Assert.Equal(new Vector2(0, 1.5f), pad.velocity);
    }

    [Fact]
    public void PlacingTheBallHoldsItsAnimatorOnTheLastFrame()
    {
        Start(Global.MainScene);
        Do("wait 1.1", "send Slingshot setBallPosition");
        Assert.Equal(new Vector3(0, -1.2f, 0), Find("BallReload").transform.position);
        Assert.Equal(AnimatorRecorderMode.Playback, Find("BallReload").GetComponent<Animator>().recorderMode);
    }

    [Fact]
    public void PopupsGoAfterTheirClipAndFeathersAndFallenBirdsGoOutOfView()
    {
        Start(Global.MainScene);
        Do("wait 1.1");
        GameObject bird = Birds()[0];
        bird.transform.position = new Vector3(0, 3, 0);
        bird.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find("Ball2"), contacts = new[] { new ContactPoint2D() } });
        // The score popup must still be there at 0.95 s and all its parts gone by 1.05 s.
        Do("wait 0.95");
        Assert.NotNull(Find("ScoreUpText"));
        Do("wait 0.1");
        Assert.Null(Find("ScoreUp(Clone)") ?? Find("ScoreUpAnimation") ?? Find("ScoreUpText"));
        GameObject feather = Find("Feather(Clone)");
        // At y -6 the feather and bird are out of the camera's view, and one 0.02 s step must
        // remove both.
        feather.transform.position = new Vector3(0, -6, 0);
        bird.transform.position = new Vector3(0, -6, 0);
        Do("wait 0.02");
        Assert.DoesNotContain(feather, Engine.sceneObjects);
        Assert.DoesNotContain(bird, Birds());
    }

    [Fact]
    public void TheFpsMonitorShowsAColouredLabelEachInterval()
    {
        Start(Global.SumaryScene);
        Do("add Meter FPSMonitor", "wait 0.05");
        Assert.Equal((new Rect(280, 0, 200, 20), "60.00 FPS 59", Color.green), GUI.labels.Single());
        // With a 0.5 s interval, each loop below runs frames of 1/fps seconds until the label
        // reads that rate, then checks its colour: 8 red, 32 yellow, 64 green.
        Find("Meter").GetComponent<FPSMonitor>().updateInterval = 0.5f;
        foreach ((float fps, Color color) in new[] { (8f, Color.red), (32f, Color.yellow), (64f, Color.green) })
        {
            while (GUI.labels.Single().text != fps + ".00 FPS " + fps) Engine.Frame(1 / fps);
            Assert.Equal(color, GUI.labels.Single().color);
        }
        // Three frames of 0.125 s add up to 0.375 s, under the interval, so the label still reads
        // 64; the fourth reaches 0.5 s and shows 8.
        for (int i = 0; i < 3; i++) Engine.Frame(1 / 8f);
        Assert.Equal("64.00 FPS 64", GUI.labels.Single().text);
        Engine.Frame(1 / 8f);
        Assert.Equal("8.00 FPS 8", GUI.labels.Single().text);
    }

    [Fact]
    public void DragKeepsTheObjectAtThePointerWhileTheButtonIsHeld()
    {
        Start(Global.SumaryScene);
        Do("add Box Drag", "press 1 2");
        Near(2, Find("Box").transform.position.y);
        Do("move -1 0.5", "release", "move 2 2");
        Near(-1, Find("Box").transform.position.x);
        Near(0.5f, Find("Box").transform.position.y);
    }

    [Fact]
    public void DragHandlerStartsAtTheOriginAndFollowsADragAtZ100()
    {
        Start(Global.SumaryScene);
        Do("add Box BoxCollider2D");
        Find("Box").transform.position = new Vector3(2, 2, 5);
        Do("add Box DragHandler", "wait 0.02");
        Assert.Equal(new Vector3(0, 0, 5), Find("Box").transform.position);
        Printed();
        Do("press 0 0", "move 1 1", "move 1.5 1", "release");
        // Only the handler's lines and update lines are kept, so the order of begin, drag and end
        // events against frames can be compared exactly.
        Assert.Equal("update,on begin drag,on drag,update,on drag,update,on end drag", string.Join(",", Printed().Split("\n").Where(l => l.StartsWith("on") || l == "update")));
        Near(1.5f, Find("Box").transform.position.x);
        Assert.Equal(100, Find("Box").transform.position.z);
    }

    [Fact]
    public void Shape2DrawsAMagentaQuadAfterTheCameraRenders()
    {
        Start(Global.SumaryScene);
        Do("add Elsewhere Shape2", "add Main Camera Shape2", "wait 0.05");
        Assert.Equal(3, Lines("123"));
        var quad = GL.quads.Single();
        Assert.Equal(("lineMaterial", new Color(1, 0, 1)), (quad.material.name, quad.color));
        Assert.Equal(new Vector3(-3, -5, 0), quad.vertices[0]);
    }

    [Fact]
    public void TestLaunchesItsBodyAtOnceAndAgainFromItsStartEveryTwoSeconds()
    {
        Start(Global.SumaryScene);
        Do("add Ball Rigidbody2D", "add Ball test", "wait 0.02");
        Assert.Equal(1, QualitySettings.vSyncCount);
        Rigidbody2D body = Find("Ball").GetComponent<Rigidbody2D>();
        // After one 0.02 s step a launch speed of 30 has lost 9.81 × 0.02 ≈ 0.2 to gravity, about
        // 29.8, hence the range 29 to 30.
        Assert.InRange(body.velocity.y, 29, 30);
        Do("wait 1.95");
        Assert.True(body.transform.position.y > 20);
        while (body.transform.position.y > 0) Do("wait 0.01");
        Assert.Equal((new Vector3(-1.23f, -2.91f, 0), new Vector2(3, 30)), (body.transform.position, body.velocity));
    }

    [Fact]
    public void UpdateDebugLogsEachFrame()
    {
        Start(Global.SumaryScene);
        Do("add Thing UpdateDebug", "wait 0.1");
        Assert.Equal(6, Lines("update"));
    }
}
