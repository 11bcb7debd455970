// Stand-in for Unity's Application, Screen, QualitySettings, Time, Debug, PlayerPrefs (kept in memory) and WWW
// (reads local files). The platform is the Linux player unless the host sets another; the identifier is the free
// build's.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public const string FreeIdentifier = "com.example.puzzle";

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>The free build's identifier, read-only as in the engine.</summary>
        public static string identifier { get { return FreeIdentifier; } }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "stand-in"; } }
        public static int targetFrameRate { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>Where the game keeps its files; the host may point it elsewhere (tests use a temporary folder).</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle-game");

        /// <summary>
        /// Only logs the address, while Unity opens it in the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>
        /// Only logs, while Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { Debug.Log("Quit"); }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = SystemLanguage.English;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static Resolution[] resolutions { get; set; }
        /// <summary>
        /// The last entry of resolutions, not the display's actual mode as in Unity; an empty or
        /// null array makes this throw.
        /// </summary>
        public static Resolution currentResolution { get { return resolutions[resolutions.Length - 1]; } }

        static Screen() { Reset(); }

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }

        internal static void Reset()
        {
            width = 2048;
            height = 1536;
            fullScreen = false;
            resolutions = new[] { new Resolution { width = 1024, height = 768 }, new Resolution { width = 2048, height = 1536 } };
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    /// <summary>deltaTime follows timeScale; unscaledDeltaTime, realtimeSinceStartup and timeSinceLevelLoad do not.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = timeSinceLevelLoad = 0;
            realtimeSinceStartup = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false, whereas Unity reports true in a development build.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string prefix, object message)
        {
            string line = prefix + message;
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    /// <summary>Preferences kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float ? (float)v : defaultValue; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key) { values.Remove(key); }

        public static void DeleteAll() { values.Clear(); }

        /// <summary>
        /// Writes nothing, since the values live only in memory; Unity's Save writes the
        /// preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Reads a local file (a streaming asset on Android) at once.</summary>
    public sealed class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            error = File.Exists(path) ? null : "not found: " + url;
        }

        /// <summary>
        /// Always true, because the constructor has already read the file; Unity's WWW downloads in
        /// the background and reports false until it is done.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text { get; }
        public string error { get; }
    }
}
