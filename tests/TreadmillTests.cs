/*
 * Tests for the belt in the loaded game scene and the line, pool and deck helpers it uses. Attach
 * points are fetched through a ref request and looped by hand with FireAttachPointLooped. This
 * drives pattern choice, obstacle rows, speed changes and push volumes without waiting for real
 * loops. Obstacles are every Actor in the scene without a Player, so the checks count only what
 * the belt has attached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The belt: attach points, patterns, obstacles, jump pads and fans.</summary>
public class TreadmillTests : SceneTest
{
    /// <summary>
    /// Looked up again on each use rather than cached, since every test builds a new scene.
    /// </summary>
    private static Treadmill Belt => Find<Treadmill>();

    private static TreadmillAttachPoint[] Points()
    {
        TreadmillAttachPoint[] points = null;
        // The array starts null and is filled by the belt's request handler.
        Belt.RequestAttachPoints(ref points);
        return points;
    }

    private static GameObject[] Obstacles() =>
        Object.FindObjectsOfType<Actor>().Where(a => a.GetComponent<Player>() == null).Select(a => a.gameObject).ToArray();

    [Fact]
    public void PointsSpreadAlongTheLineMoveAtTheBeltsSpeedAndLoop()
    {
        Load();
        TreadmillAttachPoint[] points = Points();
        Assert.Equal(16, points.Length);
        var looped = new List<TreadmillAttachPoint>();
        Belt.HandleAttachPointLooped += p => looped.Add(p);
        Engine.Step(100);
        // Points do not loop before the first tap; after 850 frames of play, all 16 must have
        // looped.
        Assert.Empty(looped);
        Do("tap");
        Engine.Step(850);
        Assert.Equal(16, looped.Distinct().Count());
        // Each point is expected to loop once every (100 / 6) / Engine.kFrameTime frames. The
        // count is 16 times 850 divided by that, to the nearest whole number.
        Assert.Equal(16 * 850 / (100 / 6f / Engine.kFrameTime), looped.Count, 0);
    }

    [Fact]
    public void LineMoverRaisesEndOfLineWithOverageAndLoops()
    {
        NoLinePointMover mover = null;
        Build(() =>
        {
            NoLine line = new GameObject("Line").AddComponent<NoLine>();
            // Three line points at z 0, 1 and 2.
            for (int i = 0; i < 3; ++i) new GameObject("P").transform.parent = line.transform;
            line.transform.GetChild(1).position = new Vector3(0, 0, 1);
            line.transform.GetChild(2).position = new Vector3(0, 0, 2);
            line.solveDistance = true;
            GameObject go = new GameObject("Point");
            // The object stays inactive until mLine and mVel are set, so its components see both
            // when it is switched on.
            go.SetActive(false);
            go.AddComponent<NoLinePoint>().mLine = line;
            mover = go.AddComponent<NoLinePointMover>();
            mover.mVel = 30;
            go.SetActive(true);
        });
        int ends = 0;
        float overage = -1;
        mover.HandleEndOfLine += () => ++ends;
        mover.HandleEndOfLineWithOverage += o => overage = o;
        // No end after 166 frames, one on the 167th with an overage between 0 and 0.006. One frame
        // later the point is back at percent 0.
        Engine.Step(166);
        Assert.Equal(0, ends);
        Engine.Step(1);
        Assert.Equal(1, ends);
        Assert.InRange(overage, 0, 0.006f);
        Engine.Step(1);
        Assert.Equal(0, mover.mLinePoint.mPercent, 3);
    }

    [Fact]
    public void RowsComeFromThePoolOnBothLanesAndGoBackWithTheirPointsReset()
    {
        Load();
        Do("tap");
        TreadmillAttachPoint point = Points()[3];
        GameObject[] attached = Obstacles();
        // Up to 60 loops of point 3 are forced until a pattern attaches a row.
        for (int i = 0; i < 60 && attached.Length == 0; ++i)
        {
            Belt.FireAttachPointLooped(point);
            attached = Obstacles();
        }
        Assert.NotEmpty(attached);
        Engine.Step();
        // After a frame, every attached obstacle sits at x -1 or 1, one of the two lanes.
        foreach (GameObject o in attached) Assert.Equal(1, Mathf.Abs(o.transform.position.x), 3);
        // Resetting the point removes its obstacles from the scene, and each must be found again
        // among the belt's NoGameObjectPool objects.
        point.Reset();
        Assert.Empty(Obstacles());
        Assert.All(attached, o => Assert.Contains(o, Belt.GetComponents<NoGameObjectPool>().SelectMany(p => p.gameObjects)));
    }

    [Fact]
    public void ReversedSideRunsTheOtherWay()
    {
        Load();
        Do("tap");
        TreadmillAttachPoint point = Points()[1];
        GameObject saw = Belt.GetComponent<NoPool>().Get("Saw"), block = Belt.GetComponent<NoPool>().Get("Block");
        saw.SetActive(true);
        block.SetActive(true);
        // A saw on the left forward and a block on the right reversed, at the same point, mirror
        // each other in z and move in opposite directions.
        point.Attach(saw, TreadmillPattern.Dir.kForward, TreadmillAttachPoint.Side.kLeft);
        point.Attach(block, TreadmillPattern.Dir.kReverse, TreadmillAttachPoint.Side.kRight);
        Engine.Step(10);
        float sawZ = saw.transform.position.z, blockZ = block.transform.position.z;
        Assert.Equal(-sawZ, blockZ, 3);
        Engine.Step(50);
        Assert.True(saw.transform.position.z < sawZ);
        Assert.True(block.transform.position.z > blockZ);
    }

    [Fact]
    public void PatternsGoEasyThenMediumThenAnyWhileTheSpeedClimbsToItsCap()
    {
        Load();
        var speeds = new List<float>();
        var pushes = new List<TreadmillPattern.Push>();
        Belt.HandleSpeed += s => speeds.Add(s);
        Belt.HandleLeftPush += p => pushes.Add(p);
        Belt.HandleRightPush += p => pushes.Add(p);
        Do("tap");
        // The tap sets the belt speed once, to 6.
        Assert.Equal(new[] { 6.0f }, speeds);
        TreadmillAttachPoint point = Points()[0];
        // 780 forced loops let many patterns run. Push entries are read in pairs, and the first
        // ten entries, covering five pairs, must all be kNone.
        for (int i = 0; i < 6 * 130; ++i) Belt.FireAttachPointLooped(point);
        Assert.All(pushes.Take(10), p => Assert.Equal(TreadmillPattern.Push.kNone, p));
        // From the sixth pair to the tenth, the two pushes added together must equal kForward or
        // kReverse.
        for (int i = 5; i < 10; ++i) Assert.Contains(pushes[2 * i] + (int)pushes[2 * i + 1], new[] { TreadmillPattern.Push.kForward, TreadmillPattern.Push.kReverse });
        // The speed first rises to 6.005 and ends capped at 6.5, never above it.
        Assert.Equal(6.005f, speeds[1], 4);
        Assert.Equal(6.5f, speeds.Last(), 4);
        Assert.True(speeds.Max() <= 6.5f);
    }

    [Fact]
    public void PushVolumesTakeThePatternsPushAtLeastTheMinimumSpeed()
    {
        Load();
        Do("tap");
        TreadmillPushVolume left = Belt.transform.Find("PushLeft").GetComponent<TreadmillPushVolume>();
        TreadmillPushVolume right = Belt.transform.Find("PushRight").GetComponent<TreadmillPushVolume>();
        TreadmillPattern.Push leftPush = TreadmillPattern.Push.kNone, rightPush = TreadmillPattern.Push.kNone;
        Belt.HandleLeftPush += p => leftPush = p;
        Belt.HandleRightPush += p => rightPush = p;
        TreadmillAttachPoint point = Points()[0];
        for (int i = 0; i < 6 * 8; ++i) Belt.FireAttachPointLooped(point);
        // After 48 loops, the test expects a volume's speed to be 6.035 with the sign of its
        // pattern push, or 0 for kNone; at least one side must push.
        float Expected(TreadmillPattern.Push p) => p == TreadmillPattern.Push.kNone ? 0 : p == TreadmillPattern.Push.kForward ? 6.035f : -6.035f;
        Assert.Equal(Expected(leftPush), left.speed, 3);
        Assert.Equal(Expected(rightPush), right.speed, 3);
        Assert.NotEqual(0, Mathf.Abs(left.speed) + Mathf.Abs(right.speed));
    }

    [Fact]
    public void DeckDealsByProbabilityAndNeverACardOfZero()
    {
        // Three cards at 0.5 each; card 1 is then set to 0, and a fourth card at 0.2 is added.
        NoProbabilityDeck deck = new NoProbabilityDeck(3, 0.5f);
        deck.SetProbability(1, 0);
        deck.AddCard(0.2f);
        deck.Shuffle();
        var dealt = Enumerable.Range(0, 600).Select(_ => deck.Deal()).ToList();
        Assert.DoesNotContain(1, dealt);
        Assert.All(new[] { 0, 2, 3 }, id => Assert.Contains(id, dealt));
        // Over 600 deals, card 1 never comes up, every other card appears, and card 0 appears more
        // than twice as often as card 3.
        Assert.True(dealt.Count(d => d == 0) > 2 * dealt.Count(d => d == 3));
    }

    [Fact]
    public void JumpPadThrowsTheRunnerUpAndPlaysItsParticlesThere()
    {
        Load();
        Do("tap");
        GameObject pad = Belt.GetComponent<NoPool>().Get("Jump");
        pad.SetActive(true);
        // The pad is placed 0.3 ahead of the runner, so the runner meets it within the 10 frames.
        pad.transform.position = Runner.position + new Vector3(0, 0, 0.3f);
        Engine.Step(10);
        Assert.True(Runner.position.y > 1);
        ParticleSystem particles = Runner.Find("JumpParticles").GetComponent<ParticleSystem>();
        Assert.Equal(1, particles.playCount);
        // The runner's jump particles play once, at the pad's position, not the runner's.
        Assert.Equal(pad.transform.position, particles.lastPlayPosition);
    }

    [Fact]
    public void FanPushesTheRunnerWhileInsideItsVolumeAndBlowsThatSidesPaper()
    {
        Load();
        Do("tap");
        TreadmillPushVolume left = Belt.transform.Find("PushLeft").GetComponent<TreadmillPushVolume>();
        // A left push of -5 drives the runner past z -0.5 and plays only the left paper.
        left.speed = -5;
        Engine.Step(10);
        Assert.True(Runner.position.z < -0.5f);
        Assert.Equal(1, Runner.Find("BlownPaperLeft").GetComponent<ParticleSystem>().playCount);
        Assert.Equal(0, Runner.Find("BlownPaperRight").GetComponent<ParticleSystem>().playCount);
        // The test expects that after this tap's lane change, a stronger left push leaves the
        // runner within half a unit of z 0.
        Do("tap");
        left.speed = -6;
        Engine.Step(150);
        Assert.InRange(Runner.position.z, -0.5f, 0.5f);
    }

    [Fact]
    public void EachActorTypeHasItsOwnGuiColour()
    {
        Load();
        TreadmillPattern pattern = Find<TreadmillPattern>();
        var colours = new HashSet<Color>();
        foreach (TreadmillPattern.ActorType type in System.Enum.GetValues(typeof(TreadmillPattern.ActorType)))
        {
            // Each type sets GUI.color, and five distinct colours are expected across the enum's
            // values.
            pattern.SetGuiColor(type);
            colours.Add(GUI.color);
        }
        Assert.Equal(5, colours.Count);
    }
}
