/*
 * Plays rounds of the loaded game scene and checks scoring, death, game over and the game-over
 * screen through the Hud's Text components, logged lines and PlayerPrefs. Each test loads the
 * scene and taps once before it acts. Obstacles are taken from the treadmill's pool and placed by
 * hand, and Engine.Step runs the frames in which the game reacts to them. Tests that depend on the
 * platform set UNITY_PLATFORM before Engine.Reset and Load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Score, death, game over and the game-over screen.</summary>
public class GameOverTests : SceneTest
{
    /// <summary>
    /// Paths are relative to the Hud object, so "Score/ScoreText" names a grandchild. Shown uses
    /// activeInHierarchy, which is false while any parent is inactive, so a shown child under a
    /// hidden panel still reads as hidden.
    /// </summary>
    private static Transform Hud => GameObject.Find("Hud").transform;
    private static string Text(string path) => Hud.Find(path).GetComponent<Text>().text;
    private static bool Shown(string path) => Hud.Find(path).gameObject.activeInHierarchy;

    /// <summary>A pooled obstacle of the type, placed on a lane at a distance along the belt.</summary>
    private static GameObject Place(string type, float x, float z)
    {
        // The caller activates the copy it gets, in the same order the pool test uses: Get first,
        // then SetActive(true).
        GameObject o = Find<Treadmill>().GetComponent<NoPool>().Get(type);
        o.SetActive(true);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    private static void Die()
    {
        // Place always puts y at 0, so the saw is then moved onto the runner's full position. That
        // way it also reaches a runner in the air, and contact happens on the very next step.
        Place("Saw", Runner.position.x, Runner.position.z).transform.position = Runner.position;
        Engine.Step();
    }

    [Fact]
    public void PassingObstacleScoresItsPointsAndTheHudShowsTheTotal()
    {
        Load();
        Do("tap");
        // At x 1 and z 0 the pad shows as N in the right lane of the view. Moving it back to z -1
        // is what the test treats as passing it, which adds its mPoints of 3.
        GameObject pad = Place("JumpNo", 1, 0);
        pad.GetComponent<ActorPoints>().mPoints = 3;
        Engine.Step();
        Assert.Contains("right [....N....]", Program.View());
        pad.transform.position = new Vector3(1, 0, -1);
        Engine.Step();
        Assert.Equal("3", Text("Score/ScoreText"));
        int score = 0;
        // score starts at 0, so a call that left the ref argument untouched would fail the check
        // against 3.
        Find<Game>().RequestScore(ref score);
        Assert.Equal(3, score);
    }

    [Theory]
    [InlineData("IPhonePlayer")]
    [InlineData("Android")]
    public void AchievementIsReportedOnceByItsIdWhenItsThresholdIsReached(string platform)
    {
        // The variable is set before Engine.Reset and Load, so the scene that gets loaded runs on
        // that platform.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Engine.Reset();
        Load();
        Do("tap");
        Assert.Equal(0, Logged("reported achievement"));
        // Twelve single points pass the thresholds of score1 and score10 but not score25, and each
        // of them must be logged exactly once even though points keep coming after it is reached.
        for (int i = 0; i < 12; ++i) Find<Game>().FireAddPoints(1);
        // The trailing space in the search text stops "score1" from also matching the line for
        // score10.
        Assert.Equal(1, Logged("reported achievement score1 "));
        Assert.Equal(1, Logged("reported achievement score10 "));
        Assert.Equal(0, Logged("reported achievement score25 "));
    }

    [Fact]
    public void ContactWithASawEndsTheRoundOnTheFloorAndShowsTheScreen()
    {
        Load();
        Do("tap");
        Find<Game>().FireAddPoints(4);
        Assert.False(Shown("Score/Best"));
        Assert.False(Shown("HudButtons/Buttons"));
        int overs = 0;
        Find<Game>().HandleGameOver += () => ++overs;
        // The first Die ends the round on the floor and plays FloorDeathParticles once.
        Die();
        Assert.Equal(1, Runner.Find("FloorDeathParticles").GetComponent<ParticleSystem>().playCount);
        // A second contact after game over must neither replay the particles nor raise
        // HandleGameOver again, so overs stays at 1.
        Die();
        Assert.Equal(1, overs);
        Assert.Equal("Game over: 4 points", Text("Score/MessageText"));
        Assert.True(Shown("Score/Best"));
        Assert.Equal("4", Text("Score/Best/BestText"));
        Assert.True(Shown("HudButtons/Buttons"));
        Assert.Equal(1, Logged("NOTE::FAKE SCORE:highscore: score:4"));
        Assert.Equal(1, Logged("interstitial shown"));
        // Points that arrive after game over are ignored, so ScoreText stays at 4.
        Find<Game>().FireAddPoints(5);
        Assert.Equal("4", Text("Score/ScoreText"));
    }

    [Fact]
    public void DeathInTheAirPlaysTheDeathParticles()
    {
        Load();
        Do("tap");
        // After the jump and ten steps the runner is off the floor. Die's saw follows it to its
        // height, so DeathParticles play and FloorDeathParticles do not.
        Runner.GetComponent<Actor>().FireJump();
        Engine.Step(10);
        Die();
        Assert.Equal(1, Runner.Find("DeathParticles").GetComponent<ParticleSystem>().playCount);
        Assert.Equal(0, Runner.Find("FloorDeathParticles").GetComponent<ParticleSystem>().playCount);
    }

    [Fact]
    public void FallOffTheBeltEndsTheRoundOnce()
    {
        Load();
        Do("tap");
        int overs = 0;
        Find<Game>().HandleGameOver += () => ++overs;
        // The hundred steps leave time to fall off the belt. HandleGameOver must still fire once,
        // not once for every frame the runner spends off the belt.
        Runner.GetComponent<Actor>().FirePush(6);
        Engine.Step(100);
        Assert.Equal(1, overs);
        Assert.True(Shown("HudButtons/Buttons"));
    }

    [Fact]
    public void LowerScoreKeepsTheOldBestAcrossRounds()
    {
        Load();
        Do("tap");
        Find<Game>().FireAddPoints(7);
        Die();
        // Play starts a new round in the same scene: the score returns to 0 and the buttons are
        // hidden again.
        Do("click Play");
        Assert.Equal("0", Text("Score/ScoreText"));
        Assert.False(Shown("HudButtons/Buttons"));
        Do("tap");
        Find<Game>().FireAddPoints(2);
        Die();
        // 2 is lower than 7, so both the shown best and the PlayerPrefs key "best" keep 7.
        Assert.Equal("7", Text("Score/Best/BestText"));
        Assert.Equal(7, PlayerPrefs.GetInt("best"));
    }

    [Fact]
    public void ReturnKeyRestartsTheGame()
    {
        Load();
        Game first = Find<Game>();
        Do("tap");
        Die();
        // Return reloads the scene, so Find returns a new Game and the Tap prompt shows again.
        Do("key Return");
        Assert.NotSame(first, Find<Game>());
        Assert.True(Shown("Tap"));
        // A second Return before the round starts must leave the game playable: two taps are then
        // expected to put the runner at x 1, compared to three decimal places.
        Do("key Return");
        Do("tap");
        Do("tap");
        Assert.Equal(1, Runner.position.x, 3);
    }

    [Fact]
    public void ShareGameCenterAndMoreButtonsDoTheirJobs()
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        Engine.Reset();
        Load();
        Do("tap");
        Find<Game>().FireAddPoints(12);
        Die();
        Do("click Share");
        // The share link carries the round's score of 12 inside its encoded tweet text.
        Assert.Equal(1, Logged("OpenURL: https://twitter.com/intent/tweet?text=I%20scored%2012%20"));
        Do("click GC");
        Assert.Equal(1, Logged("leaderboard highscore (AllTime) opened"));
        Do("click More");
        Assert.Equal(1, Logged("more apps shown"));
    }
}
