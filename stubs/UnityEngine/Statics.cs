// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: time, screen, log,
// application, player preferences, resources, input and quality settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; internal set; } = EngineHost.DeltaTime;
        public static float time { get; internal set; }
    }

    public static class Screen {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
    }

    public static class Debug {
        public static void Log(object message) => EngineHost.Write(message?.ToString());
        public static void LogWarning(object message) => EngineHost.Write("Warning: " + message);
        public static void LogError(object message) => EngineHost.Write("Error: " + message);
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public static class Application {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => EngineHost.LoadLevel(name);
        // The web page and the browser are not here: what the game asks of them is logged.
        public static void ExternalEval(string script) => Debug.Log("ExternalEval: " + script);
        public static void ExternalCall(string functionName, params object[] args) => Debug.Log("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        // As the player does on quitting, the preferences are written to disk.
        public static void Quit() { Debug.Log("Application.Quit"); PlayerPrefs.Save(); }
        /// <summary>
        /// This is the folder the program runs from, not a game data folder as in a Unity player.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory;
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static bool isEditor => false;
        public static RuntimePlatform platform => EngineHost.Platform;
    }

    // Kept in a JSON file under persistentDataPath, written by Save.
    public static class PlayerPrefs {
        internal static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public class TextAsset : Object {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    // Objects the host registered under the name, else a text file under the Resources folder.
    public static class Resources {
        public static Object Load(string path) {
            if (EngineHost.resources.TryGetValue(path, out Object registered)) return registered;
            string full = Path.Combine(EngineHost.ResourcesPath, path), dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved }

    public struct Touch {
        public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition) { this.phase = phase; this.position = position; this.deltaPosition = deltaPosition; }
        public TouchPhase phase { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
    }

    // Fed by the host (EngineHost.Mouse, Click, Key, Axis, Button, Touches).
    public static class Input {
        internal static bool mouseHeld, mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>
        /// Only the left button (0) is ever reported as pressed. Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis name the host never set reads as 0 here. In Unity, asking for an axis that is
        /// not set up in the input settings raises an error, and GetButton does the same for an
        /// unknown button.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        internal static void Reset() {
            mouseHeld = mouseDown = false; mousePosition = Vector3.zero; touches = new Touch[0];
            keysDown.Clear(); axes.Clear(); buttons.Clear();
        }
    }

    public static class QualitySettings {
        static int level = 3;
        /// <summary>
        /// These are Unity's default quality level names. A Unity project can rename, add or remove
        /// levels.
        /// </summary>
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }
}
