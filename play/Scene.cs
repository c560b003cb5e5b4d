// The game's scene built in code: the objects, components, inspector values and named children
// that the Unity scene and its prefabs hold. The start and the tests load it through Load().
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Everything is made while Engine.BuildScene holds back Awake, so every field set here is in place
/// before any script wakes.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The name the builder is registered under and loaded by.
    /// </summary>
    public const string kLevel = "Game";
    /// <summary>The belt's top runs from +kBeltHalf to -kBeltHalf along z; its underside lies kUnderside below.</summary>
    public const float kBeltHalf = TreadmillVisTread.kHalfLength;
    /// <summary>
    /// Sets the loop's bottom edge and, halved, the wheels' height.
    /// </summary>
    public const float kUnderside = -6.0f;
    public const float kLaneX = TreadmillAttachPoint.kLaneOffset;

    /// <summary>Registers the level with the engine and loads it.</summary>
    public static void Load()
    {
        // Registration has to come first, because LoadLevelNow logs an error and builds nothing
        // for a name it does not know.
        Engine.RegisterLevel(kLevel, Build);
        Engine.LoadLevelNow(kLevel);
    }

    /// <summary>
    /// Runs as the level's builder on every load of kLevel, reloads included, so each call makes a
    /// complete new set of objects. Library comes first, so its objects are made, and later woken,
    /// before the game's.
    /// </summary>
    public static void Build()
    {
        // Set on every build, at several times Unity's default downward pull of 9.81.
        Physics.gravity = new Vector3(0, -50, 0);
        Library();
        GameObjects();
        Treadmill();
        Runner();
        Hud();
        Props();
    }

    private static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the transform local, so the position set next is relative to the
        // parent; with no parent it is a world position.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// Adds a T to a new named child, for objects that need only one component.
    /// </summary>
    private static T Child<T>(string name, Transform parent, Vector3 position = default) where T : Component =>
        Make(name, parent, position).AddComponent<T>();

    private static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>The library singletons the game calls; the persistent ones are made once.</summary>
    private static void Library()
    {
        // Unlike the other three, NoStats is made only when none exists yet, so a reload keeps the
        // existing one instead of adding a second.
        Make("NoGameManager").AddComponent<NoGameManager>();
        if (Object.FindObjectOfType<NoStats>() == null) Make("NoStats").AddComponent<NoStats>();
        Make("NoGameCenter").AddComponent<NoGameCenter>();
        Make("NoChartboost").AddComponent<NoChartboost>();
    }

    private static void GameObjects()
    {
        GameObject game = Make("Game");
        game.AddComponent<Game>();
        game.AddComponent<GameStart>();
        game.AddComponent<GameScore>();
        game.AddComponent<GameAds>();
        game.AddComponent<GameReload>();
        // One achievement child for each score threshold, named Achieve1 to Achieve100. Each uses
        // the same id on both platforms, for example score25.
        foreach (int threshold in new[] { 1, 10, 25, 50, 100 })
        {
            NoAchievement achievement = Child<NoAchievement>("Achieve" + threshold, game.transform);
            achievement.mID = achievement.mAndroidID = "score" + threshold;
        }

        // Starts 6 units to the side of the belt and 4 units up.
        GameObject camera = Make("Camera", null, new Vector3(6, 4, 0));
        camera.AddComponent<Camera>();
        camera.AddComponent<GameCamera>();

        // A wide trigger 40 by 80 units, sitting well below the belt's underside at -6, for
        // anything that leaves the belt and drops.
        GameObject fall = Make("FallTrigger", null, new Vector3(0, -14, 0));
        fall.AddComponent<FallTrigger>();
        Box(fall, Vector3.zero, new Vector3(40, 4, 80), true);
    }

    private static void Treadmill()
    {
        GameObject treadmill = Make("Treadmill");
        Transform t = treadmill.transform;

        // The belt's loop, a point each half unit: along the top toward -z, down, back along the
        // underside, and up.
        NoLine line = Child<NoLine>("Line", t);
        // Each loop stops short of its end, where the next loop starts, so no corner point is
        // repeated. The top runs from kBeltHalf down to -kBeltHalf + 0.5, and the down leg then
        // starts at y 0 at -kBeltHalf.
        for (float z = kBeltHalf; z > -kBeltHalf; z -= 0.5f) Make("Point", line.transform, new Vector3(0, 0, z));
        for (float y = 0; y > kUnderside; y -= 0.5f) Make("Point", line.transform, new Vector3(0, y, -kBeltHalf));
        for (float z = -kBeltHalf; z < kBeltHalf; z += 0.5f) Make("Point", line.transform, new Vector3(0, kUnderside, z));
        for (float y = kUnderside; y < 0; y += 0.5f) Make("Point", line.transform, new Vector3(0, y, kBeltHalf));
        line.solveDistance = true;

        // One solid box under both lanes that reaches one unit past each lane's centre, with its
        // top face at y 0, where things stand.
        Box(Make("Belt", t), new Vector3(0, -0.5f, 0), new Vector3(2 * kLaneX + 2, 1, 2 * kBeltHalf), false);
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject push = Make("Push" + side, t, new Vector3(side == "Left" ? -kLaneX : kLaneX, 0, 0));
            // Putting these triggers on Unity's Ignore Raycast layer keeps them out of ray
            // queries.
            push.layer = LayerMask.NameToLayer("Ignore Raycast");
            push.AddComponent<TreadmillPushVolume>();
            // Covers its own lane from the belt's top to 2 units up, along the whole length.
            Box(push, new Vector3(0, 1, 0), new Vector3(1.8f, 2, 2 * kBeltHalf), true);
        }
        Patterns(t);

        treadmill.AddComponent<Treadmill>();
        treadmill.AddComponent<TreadmillAttachPoints>();
        // One pool per spawnable type with 32 copies each. NoPool.Get finds a pool by its prefab's
        // name, which Obstacle sets to Saw, Block, Jump or JumpNo.
        foreach (TreadmillPattern.ActorType type in new[] { TreadmillPattern.ActorType.kSaw, TreadmillPattern.ActorType.kBlock, TreadmillPattern.ActorType.kJump, TreadmillPattern.ActorType.kJumpNo })
        {
            NoGameObjectPool pool = treadmill.AddComponent<NoGameObjectPool>();
            pool.mPrefab = Obstacle(type);
            pool.mCount = 32;
        }
        treadmill.AddComponent<NoPool>();
        treadmill.AddComponent<TreadmillPatternRunner>();

        // The tread segments on each side, one a unit along the top, and the fan sound.
        foreach (string side in new[] { "Left", "Right" })
        {
            Transform tread = Make("Tread" + side, t, new Vector3(side == "Left" ? -kLaneX : kLaneX, 0, 0)).transform;
            // One renderer for each unit from kBeltHalf toward -kBeltHalf, and each side's tread
            // sits at its lane's x.
            for (float z = kBeltHalf; z > -kBeltHalf; z -= 1.0f) Child<MeshRenderer>("Segment", tread, new Vector3(0, 0, z));
        }
        Child<AudioSource>("FanAudio", t).loop = true;
        treadmill.AddComponent<TreadmillVisTread>();
        treadmill.AddComponent<TreadmillSounds>();
    }

    /// <summary>An obstacle prefab, named after its type without the k; kept inactive out of the scene.</summary>
    private static GameObject Obstacle(TreadmillPattern.ActorType type)
    {
        // kJumpNo gives JumpNo. The inactive prefab wakes no scripts, and copies cloned from it
        // start inactive too, which is the state NoPool.Get looks for.
        GameObject go = Make(type.ToString().Substring(1));
        go.SetActive(false);
        go.layer = LayerMask.NameToLayer("Ignore Raycast");
        // mName holds the type's name, which the console view turns into a letter.
        go.AddComponent<Actor>().mName = go.name;
        go.AddComponent<ActorPoints>().mPoints = 1;
        // A 0.8-unit trigger cube resting on the belt's top.
        Box(go, new Vector3(0, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f), true);
        // Saws and blocks do damage, Jump gets ActorJump, and JumpNo gets neither.
        if (type == TreadmillPattern.ActorType.kSaw || type == TreadmillPattern.ActorType.kBlock) go.AddComponent<ActorDamage>();
        if (type == TreadmillPattern.ActorType.kSaw)
        {
            Make("Blade", go.transform, new Vector3(0, 0.4f, 0)).AddComponent<MeshRenderer>();
            go.AddComponent<SawVis>();
        }
        if (type == TreadmillPattern.ActorType.kJump) go.AddComponent<ActorJump>();
        return go;
    }

    /// <summary>
    /// Each direction defaults to forward and each push to none, so a call names only what differs.
    /// </summary>
    private static TreadmillPattern Pattern(string name, Transform parent, TreadmillPattern.Type type, string rows,
        TreadmillPattern.Dir leftDir = TreadmillPattern.Dir.kForward, TreadmillPattern.Dir rightDir = TreadmillPattern.Dir.kForward,
        TreadmillPattern.Push leftPush = TreadmillPattern.Push.kNone, TreadmillPattern.Push rightPush = TreadmillPattern.Push.kNone)
    {
        TreadmillPattern p = Child<TreadmillPattern>(name, parent);
        p.mType = type;
        p.mLeftDir = leftDir; p.mRightDir = rightDir;
        p.mLeftPush = leftPush; p.mRightPush = rightPush;
        // Rows as pairs of letters, left then right: . none, S saw, B block, J jump, N jump-no.
        string[] pairs = rows.Split(' ');
        p.mRows = new TreadmillPattern.Row[pairs.Length];
        for (int i = 0; i < pairs.Length; ++i)
            p.mRows[i] = new TreadmillPattern.Row { mLeftType = Type(pairs[i][0]), mRightType = Type(pairs[i][1]) };
        return p;
    }

    /// <summary>
    /// A '.' or any other letter falls through to kNone.
    /// </summary>
    private static TreadmillPattern.ActorType Type(char c) => c switch
    {
        'S' => TreadmillPattern.ActorType.kSaw,
        'B' => TreadmillPattern.ActorType.kBlock,
        'J' => TreadmillPattern.ActorType.kJump,
        'N' => TreadmillPattern.ActorType.kJumpNo,
        _ => TreadmillPattern.ActorType.kNone,
    };

    private static void Patterns(Transform treadmill)
    {
        // Short aliases so each call fits on one line, in the order left dir, right dir, left
        // push, right push.
        const TreadmillPattern.Dir F = TreadmillPattern.Dir.kForward, R = TreadmillPattern.Dir.kReverse;
        const TreadmillPattern.Push None = TreadmillPattern.Push.kNone, Fwd = TreadmillPattern.Push.kForward, Rev = TreadmillPattern.Push.kReverse;
        const TreadmillPattern.Type Std = TreadmillPattern.Type.kStandard;
        Transform patterns = Make("Patterns", treadmill).transform;
        // Six empty rows, typed kClear instead of kStandard.
        Pattern("Clear", patterns, TreadmillPattern.Type.kClear, ".. .. .. .. .. ..");
        // Patterns are grouped by difficulty into Easy, Medium and Hard children of Patterns.
        Transform easy = Make("Easy", patterns).transform;
        Pattern("SawLeft", easy, Std, "S. .. .B .. .. ..");
        Pattern("SawRight", easy, Std, ".S .. B. .. .. ..");
        Transform medium = Make("Medium", patterns).transform;
        Pattern("JumpLeft", medium, Std, "J. .S .. S. .. ..", F, F, None, Rev);
        Pattern("ReverseRight", medium, Std, ".B .. S. .. .N ..", F, R, Fwd, None);
        Transform hard = Make("Hard", patterns).transform;
        // The left side runs in reverse while the right fan pushes forward.
        Pattern("Crossing", hard, Std, "S. .B N. .S .. ..", R, F, None, Fwd);
        // Seven rows, with saws on both sides in two of them and both fans pushing in reverse.
        Pattern("Jumps", hard, Std, "J. SS .. .J SS .. ..", F, F, Rev, Rev);
    }

    private static void Runner()
    {
        // Starts in the left lane, on the belt's top.
        GameObject runner = Make("Runner", null, new Vector3(-kLaneX, 0, 0));
        Transform t = runner.transform;
        GameObject model = Make("Model", t);
        Animator animator = model.AddComponent<Animator>();
        // Each clip gets a name, a length in seconds and the method named to be called when it
        // ends.
        animator.AddClip("Jump", 0.7f, "OnFlipEnd");
        animator.AddClip("JumpLeft", 0.25f, "OnJumpLeftEnd");
        animator.AddClip("JumpRight", 0.25f, "OnJumpRightEnd");
        model.AddComponent<PlayerClipEvents>();
        foreach (string name in new[] { "BlownPaperLeft", "BlownPaperRight", "FloorDeathParticles", "DeathParticles", "JumpParticles" })
            Child<ParticleSystem>(name, t);

        // A wide trigger across both lanes, reaching below the belt's top so a jump still passes obstacles.
        GameObject points = Make("Points", t);
        points.layer = LayerMask.NameToLayer("Ignore Raycast");
        // A centre of -1 and a height of 7 span y -4.5 to 2.5; the width covers both lanes, and
        // 0.2 along z keeps it a thin slice.
        Box(points, new Vector3(0, -1.0f, 0), new Vector3(2 * kLaneX + 2, 7, 0.2f), true);

        runner.AddComponent<Rigidbody>();
        // The solid body, 0.8 wide and 1 tall, standing from y 0 to 1, with the same footprint as
        // an obstacle.
        Box(runner, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 1, 0.8f), false);
        runner.AddComponent<Actor>().mName = "Runner";
        runner.AddComponent<Player>();
        runner.AddComponent<PlayerInput>();
        runner.AddComponent<PlayerControl>();
        runner.AddComponent<ActorPhysics>();
        runner.AddComponent<PlayerAnimator>();
        runner.AddComponent<PlayerDeath>();
        runner.AddComponent<ActorPush>();
        runner.AddComponent<ActorBlownPaper>();
        runner.AddComponent<ActorDeathParticle>();
        runner.AddComponent<ActorJumpParticles>();
        // Goes on the Points child rather than the runner, so it sits with the wide trigger.
        points.AddComponent<PlayerPoints>();
    }

    private static void Hud()
    {
        GameObject hud = Make("Hud");
        hud.AddComponent<Hud>();
        Make("Tap", hud.transform).AddComponent<HudTap>();

        GameObject score = Make("Score", hud.transform);
        // The score reads 0 before any script sets it.
        Child<Text>("ScoreText", score.transform).text = "0";
        Child<Text>("MessageText", score.transform);
        Child<Text>("BestText", Make("Best", score.transform).transform);
        score.AddComponent<HudScore>();

        GameObject buttons = Make("HudButtons", hud.transform);
        Transform group = Make("Buttons", buttons.transform).transform;
        // These names are the ones the console's click command matches.
        foreach (string name in new[] { "Play", "Share", "GC", "More" }) Child<Button>(name, group);
        buttons.AddComponent<HudButtons>();
    }

    /// <summary>The moving parts around the belt.</summary>
    private static void Props()
    {
        Transform props = Make("Props").transform;
        // A fan at each end of each side, named after its position without the k.
        foreach (PropFan.Position position in new[] { PropFan.Position.kBackLeft, PropFan.Position.kBackRight, PropFan.Position.kFrontLeft, PropFan.Position.kFrontRight })
        {
            string name = position.ToString().Substring(1);
            // The name decides the spot. For example, BackLeft gives x = -kLaneX - 2 and z =
            // +kBeltHalf, two units outside the left lane at the far end.
            GameObject fan = Make("Fan" + name, props, new Vector3(name.EndsWith("Left") ? -kLaneX - 2 : kLaneX + 2, 1, name.StartsWith("Back") ? kBeltHalf : -kBeltHalf));
            fan.AddComponent<Animator>();
            Child<MeshRenderer>("Blade", fan.transform);
            fan.AddComponent<PropFan>().mPosition = position;
        }

        GameObject light = Make("Light", props, new Vector3(-kLaneX - 2, 3, 0));
        Child<MeshRenderer>("On", light.transform);
        light.AddComponent<PropLight>();

        Make("BackgroundSaw", props, new Vector3(-8, 4, 0)).AddComponent<PropBackgroundSaw>().mIsClockwise = true;

        // Wheels under the belt: the wheel under each arm turns slowly; the rest spin with the left belt.
        GameObject wheels = Make("Wheels", props, new Vector3(0, kUnderside / 2, 0));
        // Two arms, each holding one Wheel renderer.
        foreach (string arm in new[] { "Arm1", "Arm2" }) Child<MeshRenderer>("Wheel", Make(arm, wheels.transform).transform);
        wheels.AddComponent<TreadmillVisWheels>();
    }
}
