// Plays the game from standard input, one command a line: left, right, tap NAME-OR-PATH, wait SECONDS, show,
// quit. After each command it prints the screen; an optional argument is the folder for saved data.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands until input ends or the game asks to quit; the quit command returns straight from
/// Main instead.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        if (args.Length > 0) Host.Reset(args[0]);
        // A player sees a scene only after its first frame, so a freshly loaded scene runs one before the next command.
        bool loaded = false;
        Host.SceneLoaded += name => { Console.WriteLine("scene: " + name); loaded = true; };
        Scenes.Register();
        Host.Load(0);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (loaded) { loaded = false; Host.Step(); }
            // Splits at the first space only, so a tap path keeps any later spaces; "wait  2 "
            // becomes cmd "wait" and, after the trim, arg "2".
            string[] cmd = line.Trim().Split(' ', 2);
            string arg = cmd.Length > 1 ? cmd[1].Trim() : "";
            switch (cmd[0])
            {
                case "left": Host.PressKey(KeyCode.LeftArrow); Host.Step(); break;
                case "right": Host.PressKey(KeyCode.RightArrow); Host.Step(); break;
                case "tap": if (!Scenes.Tap(arg)) Console.WriteLine("not found: " + arg); break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same under any locale; text that
                    // is not a number falls through to the help line.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) goto default;
                    Host.Wait(seconds);
                    break;
                case "show": case "": break;
                case "quit": return;
                // continue skips Show, so a bad command prints only the help; an empty line
                // matches the show case instead and prints the screen.
                default: Console.WriteLine("commands: left, right, tap NAME-OR-PATH, wait SECONDS, show, quit"); continue;
            }
            Show();
        }
    }

    /// <summary>
    /// Last clipboard text printed; Show prints the clipboard only when it differs from this and
    /// stores the new value as it prints.
    /// </summary>
    static string clipboard;

    static void Show()
    {
        GM gm = GameObject.Find("GM")?.GetComponent<GM>();
        StageMaker sm = GameObject.Find("StageManager")?.GetComponent<StageMaker>();
        // A missing GM shows score 0, since the implicit bool conversion is false for an absent or
        // destroyed object.
        Console.Write("[" + MainMenuVariables.MenuState + "] score " + (gm ? gm.score : 0));
        GameObject player = sm ? sm.player : null;
        if (player) Console.Write("  player y " + player.transform.position.y.ToString("F2") + "  water y " + sm.water.transform.position.y.ToString("F2"));
        Console.WriteLine();
        // Lists each active object whose Text is non-empty, in the order Host.Objects yields them.
        var texts = Host.Objects.Where(go => go.activeInHierarchy && go.GetComponent<Text>() != null && go.GetComponent<Text>().text != "");
        Console.WriteLine("  texts: " + string.Join(" | ", texts.Select(go => go.name + "=" + go.GetComponent<Text>().text)));
        if (UniPasteBoard.Clipboard != clipboard) Console.WriteLine("  clipboard: " + (clipboard = UniPasteBoard.Clipboard));
        if (!player) return;
        Vector3 p = player.transform.position, dir = sm.positionAdder;
        // Keeps root-level clones, other than pillars and particle effects, that lie ahead of the
        // player along positionAdder in the x-z plane, and prints the five nearest; with the
        // player at (0,0,0) and positionAdder (1,0,0), a clone at (2,5,0) gives 2 > 0.01 and is
        // listed at 5.4.
        var ahead = Host.Objects.Where(go => go.activeInHierarchy && go != player && go.transform.parent == null
                && go.name.EndsWith("(Clone)") && !go.name.StartsWith("pillar") && go.GetComponent<ParticleSystem>() == null
                && (go.transform.position.x - p.x) * dir.x + (go.transform.position.z - p.z) * dir.z > 0.01f)
            .OrderBy(go => (go.transform.position - p).sqrMagnitude).Take(5);
        Console.WriteLine("  ahead: " + string.Join(", ", ahead.Select(go => go.name.Replace("(Clone)", "") + " " + (go.transform.position - p).magnitude.ToString("F1"))));
    }
}
