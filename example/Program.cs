// Starts the game's first scene under the engine stand-in and runs its frames, printing the log and,
// whenever it changes, the text on the screen.
// Settings: SCORE_SERVICE_KEY, the key shared with the score service; PERSISTENT_DATA_PATH, where
// the player preferences are kept; http_proxy, to reach the score service stand-in.
using System;
using UnityEngine;

public static class Program {
    static string screen = "";

    public static void Main() {
        string key = Environment.GetEnvironmentVariable("SCORE_SERVICE_KEY") ?? "";
        FirstScene.Register(FirstScene.GameManagerPrefab(), key);
        Application.LoadLevel("login");
        Run(7);
        Console.WriteLine("[host] clicks Continue");
        EngineHost.Click(420, 410);
        Run(0.1f);
    }

    static void Run(float seconds) {
        for (float t = 0; t < seconds; t += EngineHost.DeltaTime) {
            EngineHost.Frame();
            string shown = string.Join(" | ", EngineHost.Drawn);
            if (shown != screen) Console.WriteLine($"[{Time.time:0.00}s] screen: {shown}");
            screen = shown;
        }
    }
}
