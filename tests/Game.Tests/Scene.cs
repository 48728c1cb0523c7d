// Shared helpers for the job tests.
using System;
using System.IO;
using UnityEngine;

public static class Scene
{
    // Writes a save with the tutorial finished (plus extra top-level game.json entries, e.g. ",\"level\":{...}"), builds the game and runs its first two frames (the Home screen made in the first starts in the second).
    public static void StartPastTutorial(string extra = "")
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "game.json"), "{\"tutorial\":{\"progress\":100}" + extra + "}");
        GameScene.Build();
        Host.RunFrames(2);
    }

    // Runs the action and returns what it wrote to the log (standard output).
    public static string Log(Action action)
    {
        var log = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(stdout); }
        return log.ToString();
    }

    // Points the running ad controller at a config file (null: its default); it reads the setting on each request.
    public static void AdControllerConfig(string path)
    {
        Environment.SetEnvironmentVariable("ADCONTROLLER_CONFIG", path);
    }

    // The extra save entry for StartPastTutorial that makes today's login bonus already taken (no login bonus dialog).
    public static string loggedInToday { get { return ",\"login_bonus\":{\"last_updated_at\":" + DateTime.UtcNow.ToBinary() + "}"; } }

    // Runs frames until done() holds (true) or the seconds pass (false).
    public static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int n = (int)(seconds * 60); n > 0 && !done(); n--) Host.RunFrames(1);
        return done();
    }
}
