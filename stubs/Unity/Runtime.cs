// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, PlayerPrefs (in a file),
// Resources (blank placeholder assets named after their path) and Debug (prints to standard error).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static float fixedAccumulator;
        internal static bool inFixedStep;
        static float frameDelta, unscaledDelta;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float unscaledDeltaTime => unscaledDelta;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            unscaledDelta = dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
            unscaledTime += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = unscaledTime = fixedAccumulator = frameDelta = unscaledDelta = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static bool pendingDown, held, pendingUp;
        static Vector2 pendingPosition, lastPosition;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void HostTouch(Vector2 p) { pendingDown = true; pendingPosition = p; }
        internal static void HostMove(Vector2 p) { pendingPosition = p; }
        internal static void HostRelease() { pendingUp = true; }
        internal static void HostKey(KeyCode k) { pendingKeys.Add(k); }

        /// <summary>Turns the host's input since the last frame into this frame's touch phases and key presses.</summary>
        internal static void BeginFrame()
        {
            keysDown.Clear();
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
            touches.Clear();
            if (pendingDown)
            {
                pendingDown = false;
                held = true;
                // Only one finger, with fingerId 0, is reported, unlike Unity, which reports
                // several touches.
                touches.Add(new Touch { fingerId = 0, position = pendingPosition, phase = TouchPhase.Began });
            }
            else if (held && pendingUp)
            {
                held = pendingUp = false;
                touches.Add(new Touch { fingerId = 0, position = pendingPosition, phase = TouchPhase.Ended });
            }
            else if (held)
            {
                touches.Add(new Touch { fingerId = 0, position = pendingPosition, phase = pendingPosition == lastPosition ? TouchPhase.Stationary : TouchPhase.Moved });
            }
            else pendingUp = false;
            lastPosition = pendingPosition;
        }

        internal static void Reset()
        {
            touches.Clear(); keysDown.Clear(); pendingKeys.Clear();
            pendingDown = held = pendingUp = false;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1, and allowSceneActivation is ignored, whereas Unity reports
        /// fractional progress and holds activation when that flag is off.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>The device's network state; the host or a test may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Where the game may write files: UNITY_PERSISTENT_DATA_PATH, else a folder under the temp folder.</summary>
        public static string persistentDataPath { get; set; } = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Path.GetTempPath(), "unity-persistent-data");

        /// <summary>Loads the scene the host registered for that index at the start of the next frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            UnityHost.RequestScene(index);
            // The operation is already done when returned, though the scene changes only later,
            // whereas in Unity isDone stays false until the load finishes.
            return new AsyncOperation { isDone = true };
        }

        /// <summary>
        /// The link is only printed, not opened in a browser as in Unity.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
        public static void Quit() { UnityHost.QuitRequested = true; }
    }

    /// <summary>Preferences kept in a JSON file: PLAYERPREFS_PATH, else playerprefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values;
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

        /// <summary>The file the preferences are kept in; setting it reads that file afresh.</summary>
        public static string FilePath { get { return path; } set { path = value; values = null; } }

        static Dictionary<string, string[]> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
                return values;
            }
        }

        static void Set(string key, string type, string value)
        {
            Values[key] = new[] { type, value };
            // Every set writes the whole file at once, whereas Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        static string Get(string key, string type) => Values.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Art is not shipped here: every path loads a blank asset of the asked type, named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset) || !(asset is T))
            {
                // A path with no asset still yields an object here, whereas Unity returns null.
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[path] = asset;
            }
            return (T)asset;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public static class Debug
    {
        /// <summary>Exceptions thrown by scripts during messages and coroutines, in order.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool quiet = Environment.GetEnvironmentVariable("UNITY_QUIET_LOG") == "1";

        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine("[Exception] " + e);
        }

        static void Write(string kind, object message)
        {
            if (!quiet) Console.Error.WriteLine("[" + kind + "] " + message);
        }
    }
}
