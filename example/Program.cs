// The start: builds the game scene, runs frames and reads typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UniRx;
using UnityEngine;

/// <summary>
/// Drives the host from standard input: one command per line, most followed by a status line.
/// </summary>
static class Program {
    const string help = "commands: frames N | seconds T | click NAME [X Y] | press NAME [X Y] | release NAME [X Y] | drag X1 Y1 X2 Y2 [FRAMES] | where NAME"
        + " | pause | resume | quit | rate rated|remind|never | language NAME | gui LABEL | spawn PATH | omikuji VeryGood|Good|Bad|Cat | lightgame | game | status | help"
        + "  (NAME: object name, Parent/Name, Name#index; X Y: screen pixels, 720x1280, origin bottom left)";

    /// <summary>
    /// Lines are split on spaces, and blank ones or ones starting with # are skipped. An error
    /// prints the inner exception's message when there is one, so a wrapped failure shows its
    /// cause, and the loop goes on. It stops at end of input or when Run returns false.
    /// </summary>
    static void Main(string[] args) {
        Start(args.Contains("--lightgame"));
        string line;
        while ((line = Console.ReadLine()) != null) {
            var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try {
                if (!Run(w)) return;
            } catch (Exception e) {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// Chooses which scene's Status is printed; set by each Start.
    /// </summary>
    static bool lightGame;

    /// <summary>
    /// Used at launch and by the lightgame and game commands: resets the whole host and builds the
    /// chosen scene from scratch.
    /// </summary>
    static void Start(bool light) {
        lightGame = light;
        var language = Host.systemLanguage; // the device's language holds across a restart
        Host.Reset();
        Host.systemLanguage = language;
        if (light) LightGameScene.Build(); else GameScene.Build();
        Host.RunFrames(2); // the Home screen made in the first frame starts in the second
        Status();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale; bad input throws and Main
    /// reports it.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Status() { Console.WriteLine(lightGame ? LightGameScene.Status() : GameScene.Status()); }

    // The object name is every word after the command, unless the last two are numbers (a screen point).
    static string Name(string[] w, out Vector3? at) {
        float x, y;
        at = null;
        if (w.Length > 3 && float.TryParse(w[w.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
            at = new Vector3(x, y, 0);
            return string.Join(" ", w.Skip(1).Take(w.Length - 3));
        }
        return string.Join(" ", w.Skip(1));
    }

    // The omikuji's caller: draws the typed result under the UI root and prints the result object shown when it is done.
    static void Omikuji(string name) {
        OmikujiResultType type;
        // Enum.TryParse also accepts numbers, so IsDefined rejects a number that names no result;
        // an empty name fails the parse.
        if (!Enum.TryParse(name, out type) || !Enum.IsDefined(typeof(OmikujiResultType), type)) {
            Console.WriteLine("no omikuji result " + name + "; one of: " + string.Join(", ", Enum.GetNames(typeof(OmikujiResultType))));
            return;
        }
        var o = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Nyanko App/Omikuji", typeof(GameObject)))).GetComponent<OmikujiAnimator>();
        o.transform.parent = UIRoot.list[0].transform;
        o.resultType = type;
        // Single throws unless exactly one of the four result objects is active when Done fires.
        o.Done.Subscribe(_ => Console.WriteLine("omikuji done: " + new[] { o.resultVerGood, o.resultGood, o.resultBad, o.resultCat }.Single(r => r.activeSelf).name));
    }

    /// <summary>
    /// Returns false only for quit. Where, lightgame, game and help return before the status line,
    /// the middle two because Start prints one.
    /// </summary>
    static bool Run(string[] w) {
        Vector3? at;
        switch (w[0]) {
            case "frames": Host.RunFrames(int.Parse(w[1])); break;
            case "seconds": Host.RunSeconds(F(w[1])); break;
            // One frame runs after each input so its effects show in the status line.
            case "click": GameScene.Click(Name(w, out at), at); Host.RunFrames(1); break;
            case "press": GameScene.Press(Name(w, out at), true, at); Host.RunFrames(1); break;
            case "release": GameScene.Press(Name(w, out at), false, at); Host.RunFrames(1); break;
            case "drag":
                GameScene.Drag(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[3]), F(w[4]), 0), w.Length > 5 ? int.Parse(w[5]) : 30);
                break;
            case "where":
                var g = GameScene.Find(Name(w, out at));
                Console.WriteLine(g == null ? "not found" : g.name + " at " + GameScene.ScreenPoint(g));
                return true;
            case "pause": Host.Pause(); break;
            case "resume": Host.Resume(); Host.RunFrames(1); break;
            case "quit": Host.Quit(); Console.WriteLine("bye"); return false;
            case "rate":
                // Any answer other than rated or remind, a typo included, becomes DECLINED.
                AndroidRateUsPopUp.nextAnswer = w[1] == "rated" ? AndroidDialogResult.RATED : w[1] == "remind" ? AndroidDialogResult.REMIND : AndroidDialogResult.DECLINED;
                Host.RunFrames(1);
                break;
            // Enum.Parse throws on an unknown language name, and Main prints the error.
            case "language": Host.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), w[1]); break;
            case "gui": Host.clickedGUIButton = Name(w, out at); Host.RunFrames(1); break;
            case "spawn":
                var o = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(Name(w, out at), typeof(GameObject)));
                o.transform.parent = UIRoot.list[0].transform;
                break;
            case "omikuji": Omikuji(w.Length > 1 ? w[1] : ""); break;
            case "lightgame": Start(true); return true;
            case "game": Start(false); return true;
            case "status": break;
            default: Console.WriteLine(help); return true;
        }
        Status();
        return true;
    }
}
