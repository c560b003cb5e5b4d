// The start: a console host that loads the game's scene, runs the engine's frame loop on typed
// commands (one a line, from standard input) and prints what a player would see after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Printed at start and after an unknown command; the click names match the Button objects that
    /// Scene.Hud makes under HudButtons/Buttons.
    /// </summary>
    public const string kHelp = "commands: step [frames] | wait <seconds> | tap | key <KeyCode> | click <Play|Share|GC|More> | look | quit";

    /// <summary>
    /// Resets the engine first, so objects, time, input and PlayerPrefs start over. It then echoes
    /// each nonblank line and prints either Run's error or the new view. The end of input or quit
    /// falls through to Engine.Quit, which sends OnApplicationQuit and saves PlayerPrefs.
    /// </summary>
    public static void Main()
    {
        Engine.Reset();
        Scene.Load();
        Console.WriteLine(kHelp);
        Console.WriteLine(View());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Split drops repeated spaces, so "step   5" still gives two words, and a blank line
            // prints nothing at all.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") break;
            string error = Run(words);
            // A null error means the command ran, so the fresh view is printed in its place.
            Console.WriteLine(error ?? View());
        }
        Engine.Quit();
    }

    /// <summary>Carries out one command; an error message, or null.</summary>
    public static string Run(string[] words)
    {
        // Only the second word is read; any further words are ignored.
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "step":
                Engine.Step(arg == null ? 1 : int.Parse(arg));
                return null;
            case "wait":
                // Seconds become whole frames of Engine.kFrameTime (0.02 s). For example, wait 1.5
                // gives 75 frames, no argument gives 50, and wait 0.005 rounds 0.25 down to 0
                // frames and runs none.
                Engine.Step((int)Math.Round(float.Parse(arg ?? "1", CultureInfo.InvariantCulture) / Engine.kFrameTime));
                return null;
            case "tap":
                // Holds the left button at the screen's centre for one frame and releases it on
                // the next, so scripts see the press and the release on separate frames.
                Input.SetMouse(0, true, new Vector3(Screen.width / 2, Screen.height / 2, 0));
                Engine.Step();
                Input.SetMouse(0, false, Input.mousePosition);
                Engine.Step();
                return null;
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "unknown key: " + arg;
                // As with tap, the key is down for exactly one frame and up on the following one.
                Input.SetKey(key, true);
                Engine.Step();
                Input.SetKey(key, false);
                Engine.Step();
                return null;
            case "click":
                // Matches on the GameObject's name and takes the first one found; the extra step
                // lets the click's effects show in the view.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg);
                if (button == null) return "no button shown named " + arg;
                button.Click();
                Engine.Step();
                return null;
            case "look":
                return null;
            default:
                return "unknown command. " + kHelp;
        }
    }

    private static string Shown(string path)
    {
        // The path is relative to the Hud object. A missing Hud or child counts as hidden, and so
        // does a child under an inactive parent.
        GameObject go = GameObject.Find("Hud")?.transform.Find(path)?.gameObject;
        return go != null && go.activeInHierarchy ? "shown" : "hidden";
    }

    /// <summary>
    /// Any missing link in the chain gives an empty string rather than null.
    /// </summary>
    private static string Text(string path) => GameObject.Find("Hud")?.transform.Find(path)?.GetComponent<Text>()?.text ?? "";

    /// <summary>
    /// The Treadmill whose events are hooked, so that each instance is subscribed only once.
    /// </summary>
    private static Treadmill sTreadmill;
    private static float sSpeed;
    /// <summary>
    /// Left and right direction, then left and right fan, as lower-case names; they go back to
    /// these defaults for each new treadmill.
    /// </summary>
    private static string[] sBelt = { "forward", "forward", "none", "none" };

    /// <summary>Follows what the belt does (speed, each side's direction and fan) from its hub.</summary>
    private static void Watch()
    {
        Treadmill treadmill = Object.FindObjectOfType<Treadmill>();
        // A new Treadmill appears whenever the level is rebuilt, and the old speed and belt state
        // belonged to the destroyed one.
        if (treadmill == null || treadmill == sTreadmill) return;
        sTreadmill = treadmill;
        sSpeed = 0;
        sBelt = new[] { "forward", "forward", "none", "none" };
        // Drops the enum's leading k, so kReverse shows as reverse.
        string Name(object value) => value.ToString().Substring(1).ToLowerInvariant();
        treadmill.HandleSpeed += s => sSpeed = s;
        treadmill.HandleLeftDir += d => sBelt[0] = Name(d);
        treadmill.HandleRightDir += d => sBelt[1] = Name(d);
        treadmill.HandleLeftPush += p => sBelt[2] = Name(p);
        treadmill.HandleRightPush += p => sBelt[3] = Name(p);
    }

    /// <summary>The HUD and a one-line view of the belt around the runner.</summary>
    public static string View()
    {
        Watch();
        string hud = $"[{Time.time:F2}s] score {Text("Score/ScoreText")} | tap prompt {Shown("Tap")}"
            + $" | message {(Text("Score/MessageText") is string m && m != "" ? "\"" + m + "\"" : "-")}"
            + $" | best {Shown("Score/Best")} {Text("Score/Best/BestText")} | buttons {Shown("HudButtons/Buttons")}";
        Player player = Object.FindObjectOfType<Player>();
        if (player == null) return hud;
        Vector3 p = player.transform.position;
        // Cells along the belt's top from the far end (+z) to the near end (-z), one unit each.
        int Cell(Vector3 at) => Mathf.FloorToInt(Scene.kBeltHalf - at.z + 0.5f);
        // Every Actor but the runner; y > -1 leaves out anything down on the underside at
        // kUnderside.
        Actor[] obstacles = Object.FindObjectsOfType<Actor>().Where(o => o.GetComponent<Player>() == null && o.transform.position.y > -1).ToArray();
        string Lane(float x) => string.Concat(Enumerable.Range(0, 9).Select(i =>
        {
            Actor a = obstacles.FirstOrDefault(o => Mathf.Abs(o.transform.position.x - x) < 0.5f && Cell(o.transform.position) == i);
            bool here = Mathf.Abs(p.x - x) < 0.5f && Cell(p) == i;
            // An obstacle wins over the runner in the same cell. JumpNo shows as N because Jump
            // already uses J, and the runner shows as ^ above height 0.2, otherwise @.
            return a != null ? (a.mName == "JumpNo" ? "N" : a.mName.Substring(0, 1)) : here ? (p.y > 0.2f ? "^" : "@") : ".";
        }));
        // Being within half a unit of a lane's x counts as that lane; anything else, such as
        // partway through a switch, is shown as between.
        string lane = Mathf.Abs(p.x + Scene.kLaneX) < 0.5f ? "left" : Mathf.Abs(p.x - Scene.kLaneX) < 0.5f ? "right" : "between";
        return hud + $"\nbelt  left [{Lane(-Scene.kLaneX)}]  right [{Lane(Scene.kLaneX)}]  runner {lane} lane, height {p.y:F2}, along {p.z:F2}"
            + $"\n      speed {sSpeed:F3} | left runs {sBelt[0]}, fan {sBelt[2]} | right runs {sBelt[1]}, fan {sBelt[3]}";
    }
}
