/*
 * Tests the No* library's components one at a time. Each test builds its objects inside Build,
 * sets their fields directly or through Set by name, and then runs frames with Step. It drives
 * Input by setting keys, mouse, touches or acceleration before a step. Results are read from
 * positions, engine settings, logged lines and counters kept in local lambdas. The counters also
 * show when a removed handler or a destroyed source has gone silent.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The No* library's input, lines, meshes, pools, hubs and small helpers.
public class LibraryObjectTests : LibraryTest
{
    [Fact]
    public void KeyEventsFireOnDownHoldAndUpUntilRemoved()
    {
        // onHold is kept in a variable because RemoveEvent needs the same delegate that was added.
        int down = 0, hold = 0, up = 0;
        NoKey.OnKey onHold = () => ++hold;
        NoKey.AddEvent(KeyCode.A, NoKey.Type.kDown, () => ++down);
        NoKey.AddEvent(KeyCode.A, NoKey.Type.kHold, onHold);
        NoKey.AddEvent(KeyCode.A, NoKey.Type.kUp, () => ++up);
        Input.SetKey(KeyCode.A, true);
        // Three frames with A held give one down and three holds. The release frame gives one up
        // and no further hold.
        Step(3);
        Input.SetKey(KeyCode.A, false);
        Step();
        Assert.Equal((1, 3, 1), (down, hold, up));
        NoKey.RemoveEvent(KeyCode.A, NoKey.Type.kHold, onHold);
        // With the hold event removed, pressing A again over two frames adds one down but leaves
        // hold at 3.
        Input.SetKey(KeyCode.A, true);
        Step(2);
        Assert.Equal((2, 3), (down, hold));
        // A key that drops every event and binds a new one while the events are being run.
        NoKey.AddEvent(KeyCode.B, NoKey.Type.kDown, () => { NoKey.RemoveAllEvents(); NoKey.AddEvent(KeyCode.A, NoKey.Type.kUp, () => ++up); });
        // B's down event runs while events are being dispatched. It removes every event, including
        // A's down, and binds a new up for A. Releasing A then raises only that new up, so up
        // becomes 2 and down stays at 2.
        Input.SetKey(KeyCode.B, true);
        Step();
        Input.SetKey(KeyCode.A, false);
        Step();
        Assert.Equal((2, 2), (down, up));
    }

    private static NoLinePoint Point(NoLine line, float percent)
    {
        // Each point gets its own GameObject. With mIsTransformTranslated set, the test expects
        // the point's transform to be moved to its spot on the line.
        NoLinePoint p = Go("Point").AddComponent<NoLinePoint>();
        (p.mLine, p.mPercent, p.mIsTransformTranslated) = (line, percent, true);
        return p;
    }

    private static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);

    [Fact]
    public void LinePointsLieBetweenWaypointsAndMoversRepeatByTheirMode()
    {
        NoLine line = null;
        NoLinePoint still = null, turned = null;
        var movers = new List<NoLinePointMover>();
        Build(() =>
        {
            line = Go("Line").AddComponent<NoLine>();
            // With solveDistance the line is treated as closed: its sides are 4, 3, 4 and 3, which
            // makes 14. So 0.4 of the way is 5.6 along: 4 up to the corner at (4, 0), then 1.6 up
            // the right side, giving (4, 1.6) and forward (0, 1).
            line.SetWayPoints(new[] { V(0, 0), V(4, 0), V(4, 3), V(0, 3) });
            line.solveDistance = true;
            // line.transform's children are the waypoints, and each of them gets two children of
            // its own.
            foreach (Transform w in line.transform) { Go("A", w); Go("B", w); }
            (still = Point(line, 0.4f)).mIsOrientToLine = true;
            turned = Point(line, 0.9f);
            (turned.mIsOrientToLine, turned.mIsTransformTranslated) = (true, false);
            foreach (NoLinePointMover.Repeat repeat in new[] { NoLinePointMover.Repeat.kLoop, NoLinePointMover.Repeat.kHold, NoLinePointMover.Repeat.kStop })
            {
                // Three movers, one for each Repeat mode, all start at percent 0 with the same
                // mVel, so any difference between them comes from their mode.
                NoLinePointMover m = Point(line, 0).gameObject.AddComponent<NoLinePointMover>();
                (m.mVel, m.mRepeat) = (100, repeat);
                movers.Add(m);
            }
        });
        var ends = new int[3];
        for (int i = 0; i < 3; ++i) { int at = i; movers[i].HandleEndOfLine += () => ++ends[at]; }
        Step(30);
        Assert.Equal(V(4, 1.6f), still.transform.position);
        Assert.Equal(V(0, 1), still.transform.forward);
        // The looping mover has reached the top side, at y 3.
        Assert.Equal("(2.6, 3.0, 0.0)", movers[0].transform.position.ToString());
        // turned is not translated, yet it still orients to the line at 0.9.
        Assert.Equal(V(1, 0), turned.transform.up);
        // Moving the line's transform carries its points with it, so (4, 1.6) becomes (4, 1.6, 5).
        line.transform.position = V(0, 0, 5);
        Step(25);
        Assert.Equal(V(4, 1.6f, 5), still.transform.position);
        string Where() => string.Join(" ", movers.ConvertAll(m => $"{m.transform.position}{m.enabled}"));
        // The end of a closed line is its start, (0, 0) at z 5. The loop mover is already past it
        // again, the hold mover rests there still enabled, and the stop mover rests there
        // disabled.
        Assert.Equal("(0.8, 0.0, 5.0)True (0.0, 0.0, 5.0)True (0.0, 0.0, 5.0)False", Where());
        Step(50);
        // Across the 105 steps the looping mover reaches the end twice, while the hold and stop
        // movers reach it once each.
        Assert.Equal(new[] { 2, 1, 1 }, ends);
        Assert.EndsWith("(0.0, 0.0, 5.0)True (0.0, 0.0, 5.0)False", Where());
        // Flip reverses the waypoints, so the walk starts at (0, 3): 4 along the top side to (4,
        // 3), then 1.6 down the right side, giving (4, 1.4).
        line.Flip();
        Step();
        Assert.Equal(V(4, 1.4f, 5), still.transform.position);
        // Once the point is destroyed and a frame has passed, a handler added to it must never
        // fire.
        Object.Destroy(still.gameObject);
        Step();
        int moved = 0;
        still.HandleMove += () => ++moved;
        Step();
        Assert.Equal(0, moved);
    }

    [Fact]
    public void SplinesLayTheirCurveOntoALine()
    {
        NoSpline spline = null;
        NoLine line = null;
        NoSplineToLine toLine = null;
        NoMultiSpline multi = null;
        Build(() =>
        {
            spline = Go("Spline").AddComponent<NoSpline>();
            var handles = new Transform[4];
            Vector3[] at = { V(0, 0), V(0, 3), V(3, 3), V(3, 0) };
            for (int i = 0; i < 4; ++i) (handles[i] = Go("H", spline.transform).transform).position = at[i];
            Set(spline, "mHandles", handles);
            line = Go("Line").AddComponent<NoLine>();
            toLine = Go("ToLine").AddComponent<NoSplineToLine>();
            (toLine.mSplines, toLine.mLine) = (new[] { spline }, line);
            Set(multi = Go("Multi").AddComponent<NoMultiSpline>(), "mLine", line);
        });
        // The four handles act as the control points of a cubic Bézier curve. At 0.5 their weights
        // are 1/8, 3/8, 3/8 and 1/8, so x = 3·(3/8 + 1/8) = 1.5 and y = 3·(3/8 + 3/8) = 2.25.
        Assert.Equal(V(1.5f, 2.25f), spline.GetSplinePosition(0.5f));
        // Calling OnDrawGizmos alone lays the curve onto the line as nine waypoint children. The
        // last of them, child 8, is expected at spline time 8/9.
        toLine.SendMessage("OnDrawGizmos");
        Assert.Equal(9, line.transform.childCount);
        Assert.Equal(spline.GetSplinePosition(8 / 9f), line.transform.GetChild(8).position);
        int moved = 0;
        line.HandleLineMoved += () => ++moved;
        // multi is given no splines yet, and UpdateLine still raises HandleLineMoved once.
        multi.UpdateLine();
        Assert.Equal(1, moved);
        Set(multi, "mSplines", new List<NoSpline> { spline });
        // The spline is destroyed through a copy of multi. A destroyed Unity object compares equal
        // to null, which is what the next line checks.
        Object.Instantiate(multi).DestroySpline(spline);
        Assert.True(spline == null);
    }

    [Fact]
    public void PlaneBuildsAGridMeshOnItsFilter()
    {
        Vector2[] uvs = new Vector2[6];
        // Two columns and one row give 3 × 2 = 6 vertices and 2 quads × 2 triangles × 3 indices =
        // 12. The uvs array has one entry per vertex.
        Build(() => { NoPlane p = Go("Plane").AddComponent<NoPlane>(); (p.mColums, p.mRows, p.mSize) = (2, 1, 4); p.uvs = uvs; });
        Step();
        Mesh mesh = Find<MeshFilter>().mesh;
        Assert.Equal((6, 12), (mesh.vertices.Length, mesh.triangles.Length));
        // The bounds have no depth, so the grid lies flat in the xy plane.
        Assert.Equal(V(2, 2), mesh.bounds.size);
        Assert.Equal(uvs, mesh.uv);
    }

    [Fact]
    public void TimeScalerRampsTheTimeScaleToItsEnd()
    {
        NoTimeScaler scaler = null;
        Build(() => scaler = Go("Scaler").AddComponent<NoTimeScaler>());
        // The ramp runs from 1 to 0.5 with a duration of 0.1. After two steps the scale is on its
        // way down, and after twelve steps it has reached 0.5 and stays there.
        scaler.StartScaling(1, 0.5f, 0.1f);
        Step(2);
        Assert.InRange(Time.timeScale, 0.6f, 0.9f);
        Step(10);
        Assert.Equal(0.5f, Time.timeScale);
        // Stop in the middle of a ramp jumps straight to the end value, 2, instead of keeping
        // whatever value the ramp had reached.
        scaler.StartScaling(0.5f, 2, 10);
        Step();
        scaler.Stop();
        Step();
        Assert.Equal(2, Time.timeScale);
        // A ramp that starts from 0 still ends at 1.
        scaler.StartScaling(0, 1, 0.1f);
        Step(10);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TogglesSwitchObjectsAndRenderers()
    {
        NoToggleActive active = null;
        NoToggleRenderer rs = null;
        GameObject child = null, lit = null, off = null;
        Build(() =>
        {
            (active = Go("Active").AddComponent<NoToggleActive>()).mAreChildrenToggled = true;
            child = Go("Child", active.transform);
            GameObject r = Go("Renderers");
            rs = r.AddComponent<NoToggleRenderer>();
            (rs.mAreChildrenToggled, rs.mIsOn) = (true, true);
            (lit = Go("Lit", r.transform)).AddComponent<MeshRenderer>();
            (off = Go("Off", r.transform)).AddComponent<MeshRenderer>();
            off.SetActive(false);
        });
        Step();
        // With mAreChildrenToggled set, the object stays active and only its child is switched
        // off.
        active.SetActiveOff();
        Assert.True(active.gameObject.activeSelf && !child.activeSelf);
        active.mAreChildrenToggled = false;
        // Once children are no longer toggled, the toggle switches the object itself. The child is
        // already off and stays off.
        active.SetToggleActive();
        Assert.False(active.gameObject.activeSelf || child.activeSelf);
        // Only the renderer of the active Lit child is switched off. The inactive Off child's
        // renderer keeps its state.
        rs.SetRenderersOff();
        Assert.True(!On(lit.transform) && On(off.transform));
        rs.SetToggleRenderers();
        Assert.True(On(lit.transform));
    }

    [Fact]
    public void PoolHandsOutFreeCopiesOfItsPrefab()
    {
        NoPool pool = null;
        Build(() =>
        {
            GameObject prefab = Go("Saw"), go = Go("Pool");
            prefab.SetActive(false);
            NoGameObjectPool p = go.AddComponent<NoGameObjectPool>();
            (p.mPrefab, p.mCount) = (prefab, 2);
            pool = go.AddComponent<NoPool>();
        });
        // The first copy is activated before the second Get, so Get hands out a different, free
        // copy, and the copy keeps the prefab's name.
        GameObject first = pool.Get("Saw");
        first.SetActive(true);
        GameObject second = pool.Get("Saw");
        second.SetActive(true);
        Assert.True(first != second && second.name == "Saw");
        // With both of the two copies in use, another Get for Saw and a Get for the unknown type
        // Block must both return null.
        Assert.Null(pool.Get("Saw") ?? pool.Get("Block"));
    }

    [Fact]
    public void GameManagerRelaysMessagesAndTriggersUntilDestroyed()
    {
        Build(() => Go("NoGameManager").AddComponent<NoGameManager>());
        NoGameManager gm = NoGameManager.sInstance;
        object[] message = null;
        GameObject entered = null;
        gm.HandleGameMessage += args => message = args;
        gm.HandleTriggerEnter += (go, col) => entered = go;
        gm.FireGameMessage("hit", 2);
        // A null collider is passed along as it is; only the GameObject is checked.
        gm.FireTriggerEnter(gm.gameObject, null);
        Assert.Equal(new object[] { "hit", 2 }, message);
        Assert.Same(gm.gameObject, entered);
        Object.Destroy(gm.gameObject);
        Step();
        // sInstance is cleared once the frame has processed the destroy.
        Assert.Null(NoGameManager.sInstance);
    }

    [Fact]
    public void AnimEventListenerRelaysClipEvents()
    {
        NoAnimEventListener l = null;
        Build(() =>
        {
            GameObject go = Go("Anim");
            // The Jump clip has length 0.1 and an event named OnAnimationEvent. Six steps play it
            // through, which relays the parameterless event first.
            go.AddComponent<Animator>().AddClip("Jump", 0.1f, "OnAnimationEvent");
            l = go.AddComponent<NoAnimEventListener>();
        });
        var heard = new List<object>();
        l.HandleAnimEvent += () => heard.Add("end");
        l.HandleAnimEventInt += i => heard.Add(i);
        l.HandleAnimEventObject += o => heard.Add(o);
        l.GetComponent<Animator>().Play("Jump");
        Step(6);
        l.SendMessage("OnAnimationEventInt", 2);
        l.SendMessage("OnAnimationEventObject", l);
        Assert.Equal(new object[] { "end", 2, l }, heard);
    }

    [Fact]
    public void DebugLogPrefixesTheTypeAndWarnsOnWarning()
    {
        // Arguments are joined with spaces. A Type argument becomes the "NoKey:" prefix, and a
        // leading "warning" turns the line into "Warning: ERR …".
        NoDebug.Log(typeof(NoKey), "a", 1);
        NoDebug.Log("warning", "x");
        // Calling Log with no arguments logs nothing, so exactly two lines are expected.
        NoDebug.Log();
        Assert.Equal(new[] { "NoKey: a 1", "Warning: ERR warning x" }, Debug.Lines);
    }

    [Theory]
    [InlineData(null, 0)]
    [InlineData("Android", 3)]
    public void ScreenSpaceCameraReportsMouseOrTouchOnItsViewPlane(string platform, int id)
    {
        // id 0 drives the mouse. Any other id drives a touch with that fingerId.
        Platform(platform);
        NoScreenSpace space = null;
        Build(() => { ScreenCamera(); space = Go("Space").AddComponent<NoScreenSpace>(); });
        NoScreenSpaceCamera cam = NoScreenSpaceCamera.sInstance;
        Assert.Same(cam, space.mCamera);
        (cam.transform.position, cam.transform.rotation) = (V(1.25f, 10, 0), Quaternion.Euler(90, 0, 0));
        var heard = new List<string>();
        NoScreenSpaceCamera.OnVector3Int Hear(string e) => (v, i) => heard.Add($"{e} {v} {i}");
        cam.HandleInputDown += Hear("down");
        cam.HandleInputPosition += Hear("at");
        cam.HandleInputUp += Hear("up");
        space.HandleUpdatePos += p => heard.Add("pos " + p);
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
        {
            // The mouse button is held during the Began and Moved frames and released on Ended,
            // matching the touch phases.
            if (id == 0) Input.SetMouse(0, phase != TouchPhase.Ended, V(160, 284));
            else Input.SetTouches(new Touch { fingerId = id, position = V(160, 284), phase = phase });
            Step();
        }
        // SetPos reports its new position through HandleUpdatePos straight away.
        space.SetPos(V(1, 2, 3));
        // A quarter of the way across the 15 x 10 view, seen from above.
        string at = $" (-2.5, 10.0, -2.5) {id}";
        // The Began frame raises down and then a position, Moved raises only a position, and Ended
        // raises up. All of them carry the same point and id.
        Assert.Equal(new[] { "pos (0.0, 0.0, 0.0)", "down" + at, "at" + at, "at" + at, "up" + at, "pos (1.0, 2.0, 3.0)" }, heard);
    }

    [Fact]
    public void SlideMenuItemsSlideToTheirPlacesForTheirMenusTransitionTime()
    {
        NoSlideMenu main = null, other = null;
        var items = new List<NoScreenSpace>();
        Build(() =>
        {
            ScreenCamera();
            (main = Go("Main").AddComponent<NoSlideMenu>()).mMenuName = "main";
            (other = Go("Other").AddComponent<NoSlideMenu>()).mMenuName = "other";
            (main.mTransitionTime, main.mOffset, main.mItemCount) = (0.1f, 4, 3);
            other.mTransitionTime = 0.1f;
            for (int n = 1; n <= 3; ++n)
            {
                NoSlideMenuItem i = Go("Item").AddComponent<NoSlideMenuItem>();
                (i.mMenuName, i.mItemNumber) = ("main", n);
                i.transform.localPosition = V(0, 1, 2);
                items.Add(i.GetComponent<NoScreenSpace>());
            }
        });
        Step();
        var heard = new List<Vector3>();
        items[1].HandleUpdatePos += heard.Add;
        string Places() => string.Join(" ", items.ConvertAll(i => i.transform.localPosition.x));
        // Turning on a different menu moves none of main's items and raises no position updates.
        other.SetMenuOn();
        Step(10);
        Assert.Equal(("0 0 0", 0), (Places(), heard.Count));
        // Turning main off slides item n to (n − 1) × 4, which gives 0, 4 and 8.
        main.SetMenuOff();
        Step(3);
        // Partway through, item 2 lies between 0 and its target of 4, and it keeps its y of 1 and
        // z of 2.
        Assert.InRange(heard[^1].x, 0.1f, 3.9f);
        Assert.Equal((1, 2), (heard[^1].y, heard[^1].z));
        Step(20);
        Assert.Equal("0 4 8", Places());
        // One place a frame over the transition's five frames, then its end.
        Assert.Equal(6, heard.Count);
        int count = heard.Count;
        Step(10);
        Assert.Equal(count, heard.Count);
        // Turning main on slides the items the other way, to (n − 3) × 4, which gives −8, −4 and
        // 0.
        main.SetMenuOn();
        Step(30);
        Assert.Equal("-8 -4 0", Places());
        // Slid right as the menu would: the first item's index 2 + 1 reaches the count and wraps to 0.
        foreach (NoScreenSpace i in items) i.SendMessage("OnSlideMenuRight");
        Step(10);
        Assert.Equal("0 0 0", Places());
    }

    [Fact]
    public void PickupReportsWhatEntersFromTheDefaultLayer()
    {
        Build(() =>
        {
            GameObject pickup = Go("Pickup");
            pickup.AddComponent<SphereCollider>().isTrigger = true;
            pickup.AddComponent<NoPickup>();
            // Both objects overlap the trigger, but only the one on the Default layer may be
            // reported.
            foreach (string name in new[] { "Default", "UI" })
            {
                GameObject go = Go(name);
                go.layer = LayerMask.NameToLayer(name);
                go.AddComponent<SphereCollider>();
                go.AddComponent<Rigidbody>().useGravity = false;
            }
        });
        var picked = new List<string>();
        NoPickup.OnPickup onPickup = (p, go) => picked.Add(go.name);
        NoPickup.HandlePickup += onPickup;
        Step();
        // HandlePickup is static, so the handler is removed before the assertion rather than left
        // attached beyond this test.
        NoPickup.HandlePickup -= onPickup;
        Assert.Equal(new[] { "Default" }, picked);
    }

    [Fact]
    public void AppleKeepsTheScreenAwakeAndOpensTheStore()
    {
        // mIsSleep false keeps the screen from sleeping, and the target frame rate is set to 30.
        Build(() => { NoApple a = Go("Apple").AddComponent<NoApple>(); (a.mIsSleep, a.mTargetFrameRate) = (false, 30); });
        Step();
        Assert.Equal((SleepTimeout.NeverSleep, 30), (Screen.sleepTimeout, Application.targetFrameRate));
        // The sleep timeout goes back to the system setting once it has been checked.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        NoApple.OpenAppStore(123);
        Once("OpenURL: itms-apps://itunes.apple.com/app/id123");
    }

    [Fact]
    public void ScrollMaterialFollowsTheTime()
    {
        Build(() => { GameObject go = Go("Scroll"); go.AddComponent<MeshRenderer>(); go.AddComponent<NoScrollMaterial>().mPropertyName = "_Offset"; });
        // After five steps the scrolled offset reads 0.1 to four decimal places.
        Step(5);
        Assert.Equal(0.1f, Find<MeshRenderer>().material.GetFloat("_Offset"), 4);
    }

    [Fact]
    public void TiltLogsItsDirectionsAndSwipeLogsTheMouseOnce()
    {
        Build(() => Go("Tilt").AddComponent<NoTilt>());
        // The test expects this acceleration to be logged as Right, Back, Down.
        Input.acceleration = V(0.5f, -0.5f, 0.5f);
        NoSwipe.Create();
        Input.SetMouse(0, false, V(320, 568));
        Step();
        // A second Create while a NoSwipe already exists adds no new one.
        NoSwipe.Create();
        Step();
        // Tilt logs its directions on each of the two frames, and so does the mouse line.
        Assert.Equal(2, Logged("Right, Back, Down"));
        Assert.Single(Object.FindObjectsOfType<NoSwipe>());
        Assert.Equal(2, Logged("Mouse: 320, 568"));
    }
}
