/*
 * Tests for starting a round and steering the runner in the loaded game scene: events raised by
 * the hubs, the tap that starts play, lane switches, jumps, pushes and falls. Each test loads the
 * scene and sends taps or keys through Program.Run, or calls Fire methods on the Actor, Game and
 * Treadmill directly. It then checks the runner's position, its Rigidbody drag and the model
 * Animator's states.
 */
using UnityEngine;
using Xunit;

/// <summary>The start, the hubs, starting a round and steering the runner.</summary>
public class RoundTests : SceneTest
{
    /// <summary>
    /// The Animator on the runner's Model child, whose state and played clips the move tests read.
    /// </summary>
    private static Animator Model => Runner.Find("Model").GetComponent<Animator>();

    [Fact]
    public void HubsRaiseTheirEventsAndRequestsPassTheRefToEachListener()
    {
        Load();
        Actor actor = Runner.GetComponent<Actor>();
        int points = 1, jumps = 0;
        // Handlers run in the order they were added on the same ref value: (1 + 10) * 2 gives 22.
        actor.HandlePointsRequest += (ref int p) => p += 10;
        actor.HandlePointsRequest += (ref int p) => p *= 2;
        actor.HandleJump += () => ++jumps;
        actor.RequestPoints(ref points);
        actor.FireJump();
        Assert.Equal(22, points);
        Assert.Equal(1, jumps);

        float pushed = 0;
        TreadmillPushVolume volume = Find<Treadmill>().transform.Find("PushLeft").GetComponent<TreadmillPushVolume>();
        volume.HandleSpeedChanged += s => pushed = s;
        // Setting speed raises HandleSpeedChanged with the new value, and the property reads it
        // back.
        volume.speed = -5;
        Assert.Equal(-5, pushed);
        Assert.Equal(-5, volume.speed);
    }

    [Fact]
    public void FirstTapStartsTheRoundOnceAndHidesThePrompt()
    {
        Load();
        int started = 0;
        Find<Game>().HandleStart += () => ++started;
        Assert.True(GameObject.Find("Hud").transform.Find("Tap").gameObject.activeSelf);
        // The first tap starts the round and hides the Tap prompt; the second must not start it
        // again.
        Do("tap");
        Do("tap");
        Assert.Equal(1, started);
        Assert.False(GameObject.Find("Hud").transform.Find("Tap").gameObject.activeSelf);
    }

    [Fact]
    public void EachFurtherTapOrDownArrowSwitchesLane()
    {
        Load();
        // The starting tap already puts the runner in the lane at x -1. Each later tap, DownArrow
        // or new touch moves it to the other lane.
        Do("tap");
        Assert.Equal(-1, Runner.position.x, 3);
        Do("tap");
        Assert.Equal(1, Runner.position.x, 3);
        Do("key DownArrow");
        Assert.Equal(-1, Runner.position.x, 3);
        Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Began });
        // The touch is read on a frame, so two steps pass before the lane change shows.
        Engine.Step(2);
        Assert.Equal(1, Runner.position.x, 3);
    }

    [Fact]
    public void InputStopsAfterGameOver()
    {
        Load();
        Do("tap");
        // After game over, neither taps nor keys move the runner from x -1.
        Find<Game>().FireGameOver();
        Do("tap");
        Do("key DownArrow");
        Assert.Equal(-1, Runner.position.x, 3);
    }

    [Fact]
    public void MovesPlayTheirClipsAndClipEndsReturnToTheSidesRun()
    {
        Load();
        Do("tap");
        // With the right side reversed, a tap plays JumpRight, and 15 frames later the runner is
        // in RunRightReverse.
        Find<Treadmill>().FireRightDir(TreadmillPattern.Dir.kReverse);
        Do("tap");
        Assert.Equal("JumpRight", Model.currentState);
        Engine.Step(15);
        Assert.Equal("RunRightReverse", Model.currentState);
        // Jumping back to the left side, which is not reversed, ends in plain RunLeft.
        Do("tap");
        Engine.Step(15);
        Assert.Equal("RunLeft", Model.currentState);
    }

    [Fact]
    public void JumpThrowsTheRunnerUpAndItLandsBackOnTheBelt()
    {
        Load();
        Do("tap");
        Actor actor = Runner.GetComponent<Actor>();
        ActorPhysics.Move moved = ActorPhysics.Move.kIdle;
        actor.HandleMoved += m => moved = m;
        // In the air the drag is 0.1 and the runner is above y 1; once landed, y is back to 0 and
        // drag is 5.
        actor.FireJump();
        Engine.Step(10);
        Assert.Equal(ActorPhysics.Move.kJump, moved);
        Assert.True(Runner.position.y > 1);
        Assert.Equal(0.1f, Runner.GetComponent<Rigidbody>().drag, 3);
        Engine.Step(60);
        Assert.Equal(0, Runner.position.y, 2);
        Assert.Equal(5, Runner.GetComponent<Rigidbody>().drag, 3);
        Assert.Equal("Jump", Model.played[0]);
    }

    [Fact]
    public void ShortPushSteersBackButAPushPastTheLimitFallsOffTheBelt()
    {
        Load();
        Do("tap");
        Actor actor = Runner.GetComponent<Actor>();
        int falls = 0;
        actor.HandleFall += () => ++falls;
        // A push of 5 held for 10 frames and then released leaves the runner on the belt, back
        // within half a unit of z 0 and with no fall.
        actor.FirePush(5);
        Engine.Step(10);
        actor.FirePush(0);
        Engine.Step(150);
        Assert.Equal(0, falls);
        Assert.InRange(Runner.position.z, -0.5f, 0.5f);

        // A push of -6 over 40 frames passes the limit: one fall is raised and the model enters
        // Fall.
        actor.FirePush(-6);
        Engine.Step(40);
        Assert.Equal(1, falls);
        Assert.Equal("Fall", Model.currentState);
        // A tap after falling does not change lane; the runner keeps x -1 while it drops below y
        // -5.
        Do("tap");
        Engine.Step(60);
        Assert.True(Runner.position.y < -5);
        Assert.Equal(-1, Runner.position.x, 3);
    }
}
