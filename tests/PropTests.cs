/*
 * Tests for the scene props around the belt: saw blades, fans, the warning light, treads, wheels
 * and fan sound. Each test loads the game's scene and drives it through the Treadmill's Fire
 * methods and taps, then measures the props frame by frame. Miss compares one frame's rotation
 * change with an expected angle, and ActiveFrames counts the frames over a span of 100 in which an
 * object is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The moving parts around the belt, in the game's scene, told by the Treadmill hub.</summary>
public class PropTests : SceneTest
{
    /// <summary>
    /// Short aliases for the pattern enums used as Fire arguments below.
    /// </summary>
    private const TreadmillPattern.Dir F = TreadmillPattern.Dir.kForward, R = TreadmillPattern.Dir.kReverse;
    private const TreadmillPattern.Push None = TreadmillPattern.Push.kNone, Fwd = TreadmillPattern.Push.kForward, Rev = TreadmillPattern.Push.kReverse;

    /// <summary>How far, in degrees, the transform's turn over the next frame is from the given turn.</summary>
    private static float Miss(Transform t, float degrees, Vector3 axis)
    {
        // The turn is taken relative to the rotation before the step, so only this frame's change
        // is measured. Normalize keeps the product a unit quaternion before the angle is taken.
        Quaternion before = t.localRotation;
        Engine.Step();
        return Quaternion.Angle(Quaternion.AngleAxis(degrees, axis), Quaternion.Normalize(Quaternion.Inverse(before) * t.localRotation));
    }

    /// <summary>Frames of the next 100 in which the object is active.</summary>
    private static int ActiveFrames(GameObject go) => Enumerable.Range(0, 100).Count(_ => { Engine.Step(); return go.activeSelf; });

    [Fact]
    public void SawBladesAndTheBackgroundSawSpin()
    {
        // After 600 frames of play, the blade is expected to turn -8 degrees per frame about z,
        // and the background saw -1.8.
        Load();
        Do("tap");
        Engine.Step(600);
        Assert.InRange(Miss(Find<SawVis>().transform.Find("Blade"), -8, Vector3.forward), 0, 0.01f);
        Assert.InRange(Miss(Find<PropBackgroundSaw>().transform, -1.8f, Vector3.forward), 0, 0.01f);
    }

    [Fact]
    public void FansOfAPushingSideGoDownOnceAndSpinUntilThePushEnds()
    {
        Load();
        Treadmill treadmill = Find<Treadmill>();
        Animator left = GameObject.Find("FanFrontLeft").GetComponent<Animator>(), right = GameObject.Find("FanBackRight").GetComponent<Animator>();
        Transform blade = left.transform.Find("Blade");
        // Forward then reverse on the same side plays Down only once; the blade turns 14.4 degrees
        // per frame while either push is on.
        treadmill.FireLeftPush(Fwd);
        treadmill.FireLeftPush(Rev);
        Assert.InRange(Miss(blade, 14.4f, Vector3.forward), 0, 0.01f);
        Assert.Equal(new[] { "Down" }, left.played);
        Assert.Empty(right.played);
        // A push of kNone stops the blade and plays Up; the right fan, on the other side, never
        // plays.
        treadmill.FireLeftPush(None);
        Assert.InRange(Miss(blade, 0, Vector3.forward), 0, 0.01f);
        Assert.Equal(new[] { "Down", "Up" }, left.played);
    }

    [Fact]
    public void LightBlinksOnceBothDirectionsArriveWithAChangeUntilOneBringsNone()
    {
        Load();
        Treadmill treadmill = Find<Treadmill>();
        GameObject on = GameObject.Find("Light").transform.Find("On").gameObject;
        // A left direction alone does not blink the light. Adding the right one with a change
        // lights it for about 50 of the next 100 frames.
        treadmill.FireLeftDir(R);
        Assert.Equal(0, ActiveFrames(on));
        treadmill.FireRightDir(F);
        Assert.InRange(ActiveFrames(on), 49, 51);
        // Sending the same two directions again makes no change, so the light stays off.
        treadmill.FireLeftDir(R);
        treadmill.FireRightDir(F);
        Assert.Equal(0, ActiveFrames(on));
    }

    [Fact]
    public void TreadsScrollAtTheObstaclesSpeedEachSideItsWayAndWrap()
    {
        Load();
        Do("tap");
        Treadmill treadmill = Find<Treadmill>();
        treadmill.FireRightDir(R);
        Transform[] left = treadmill.transform.Find("TreadLeft").Cast<Transform>().ToArray(), right = treadmill.transform.Find("TreadRight").Cast<Transform>().ToArray();
        // step is the expected shift per frame. The left tread moves toward negative z and the
        // reversed right tread toward positive z.
        float l = left[1].localPosition.z, r = right[1].localPosition.z, step = 0.01f * 6 * 28 * 0.02f;
        Engine.Step();
        Assert.Equal(l - step, left[1].localPosition.z, 3);
        Assert.Equal(r + step, right[1].localPosition.z, 3);
        Engine.Step(300);
        // After 300 frames, the left pieces sorted by z should start between -4 and -3 and sit one
        // unit apart, so wrapping keeps their spacing.
        float[] z = left.Select(s => s.localPosition.z).OrderBy(v => v).ToArray();
        Assert.InRange(z[0], -4, -3);
        Assert.All(z.Zip(z.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 0.99f, 1.01f));
    }

    [Fact]
    public void WheelsSpinWithTheLeftBeltsDirection()
    {
        Load();
        Transform wheels = GameObject.Find("Wheels").transform;
        // The wheels turn 120 degrees per frame about x, and reversing the left belt flips that to
        // -120.
        Assert.InRange(Miss(wheels, 120, Vector3.right), 0, 0.01f);
        Find<Treadmill>().FireLeftDir(R);
        Assert.InRange(Miss(wheels, -120, Vector3.right), 0, 0.01f);
    }

    [Fact]
    public void FanSoundPlaysWhileEitherSidePushesFromTheRoundsStart()
    {
        Load();
        Treadmill treadmill = Find<Treadmill>();
        AudioSource fan = treadmill.transform.Find("FanAudio").GetComponent<AudioSource>();
        Engine.Step();
        // A push before the round starts plays nothing. After the tap, the sound plays while
        // either side pushes and stops once both have sent kNone.
        treadmill.FireLeftPush(Fwd);
        Assert.False(fan.isPlaying);
        Do("tap");
        treadmill.FireLeftPush(Fwd);
        treadmill.FireRightPush(Rev);
        treadmill.FireLeftPush(None);
        Assert.True(fan.isPlaying);
        treadmill.FireRightPush(None);
        Assert.False(fan.isPlaying);
    }
}
