/*
 * xUnit tests that rebuild the level for each test and drive it with the same input lines as the
 * console program. They cover walking, turning, tools, rooms, doors, the intro, message timing,
 * the rake ending and the single-controller rule. They run one at a time because objects, input
 * and routines live in static state shared by every test.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    PlayerController player;

    public GameTests()
    {
        Input.axes.Clear();
        player = Program.BuildLevel();
    }

    string Play(string line) => Program.Play(player, line);

    [Fact]
    public void WalkingSnapsTheAxesAndTurns()
    {
        var body = player.GetComponent<Rigidbody>();
        Play("Horizontal=-.3 Vertical=.2");
        // Horizontal -.3 gives an x speed of -1.5 while vertical .2 gives none; below, in the
        // kitchen with speedMul .5, vertical .3 gives .75.
        Assert.Equal((-1.5f, 0f), (body.velocity.x, body.velocity.z));
        Room.current = Room.GetRoom("Kitchen");
        Play("Horizontal=.2 Vertical=.3");
        Assert.Equal((0f, .75f), (body.velocity.x, body.velocity.z));
        Play("Horizontal2=1 45");
        // Turning with Horizontal2=1 for 45 frames leaves the player facing along +X.
        Assert.Equal(1, player.transform.forward.x, 3);
    }

    [Fact]
    public void ToolsAreAddedCycledAndRemoved()
    {
        Play("1");
        var material = player.toolQuad.GetComponent<Renderer>().material;
        Assert.Equal("crowbar", material.mainTexture.name);
        player.AddTool("key");
        Assert.Equal("key", material.mainTexture.name);
        Assert.Contains("tool=crowbar", Play("NextTool"));
        player.AddTool("hammer");
        Assert.Contains("tool=key", Play("PrevTool"));
        player.RemoveTool("key");
        Assert.Contains("tool=crowbar", Play("NextTool"));
    }

    [Fact]
    public void OnlyTheStartRoomIsActive()
    {
        Assert.Same(Room.GetRoom("Hall"), Room.current);
        Assert.False(Room.GetRoom("Kitchen").gameObject.activeSelf);
        Assert.Null(Room.GetRoom("Attic"));
        Assert.Null(Room.current.GetDoor("Attic"));
    }

    [Fact]
    public void DoorsLeadOnlyWhenFacedAndUnlocked()
    {
        Play("Horizontal2=1 90");
        Assert.Contains("room=Hall", Play("Horizontal2=0 Vertical=-1 240"));
        // Each case rebuilds the level, so the player starts again in the hall at the origin.
        player = Program.BuildLevel();
        Play("Vertical=0 Horizontal2=-1 45");
        Assert.Contains("room=Hall", Play("Horizontal2=0 Vertical=1 200"));
        player = Program.BuildLevel();
        // Walking straight ahead reaches the ToKitchen door, and the player comes out at (1, 1.6,
        // 20), one unit along the forward of the kitchen's ToHall door (turned 90 degrees), facing
        // +X.
        Assert.Contains("room=Kitchen pos=(1.00, 1.60, 20.00)", Play("Vertical=1 216"));
        Assert.Equal(1, player.transform.forward.x, 3);
        Assert.False(Room.GetRoom("Hall").gameObject.activeSelf);
    }

    [Fact]
    public void IntroShowsTheToolOnce()
    {
        Assert.Contains("shown=False", Play("1"));
        Assert.Contains("shown=True text=\"Finally home\"", Play("Vertical=1 60"));
        player.textLabel.text = "";
        Assert.Contains("text=\"\"", Play("1"));
    }

    [Fact]
    public void MessagesClearAfterThreeSeconds()
    {
        Play("1");
        player.ShowTextMessage("$random");
        Assert.Contains(player.textLabel.text, player.genericMessages);
        // 170 frames are about 2.83 s, under three seconds, so the message stays; 20 more frames
        // bring the total to about 3.17 s.
        Assert.DoesNotContain("text=\"\"", Play("170"));
        Assert.Contains("text=\"\"", Play("20"));
    }

    [Fact]
    public void RakeStopsThePlayerAndEndsTheGame()
    {
        Play("Vertical=1 330");
        var stoppedAt = player.transform.position;
        Assert.Contains("scene=House", Play("70"));
        Assert.Equal(stoppedAt, player.transform.position);
        Assert.Contains("scene=GameOver over=rake", Play("10"));
    }

    [Fact]
    public void SecondControllerDestroysItself()
    {
        // The copy destroys itself, and the engine's == treats a destroyed object as null.
        Assert.True(new GameObject("Copy").AddComponent<PlayerController>() == null);
        Assert.Same(player, PlayerController.Self);
    }
}
