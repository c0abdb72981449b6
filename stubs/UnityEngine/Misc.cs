// Stand-in for the Unity engine: Debug, Application, Screen, PlayerPrefs, GUIUtility, attributes and small enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Console-backed logging plus static settings and prefs held in process fields, so game code
    /// can run outside the engine; values such as the data path, platform and screen size are plain
    /// settable properties here.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            var s = message?.ToString() ?? "Null";
            if (type == LogType.Log) Console.WriteLine(s); else Console.WriteLine(type + ": " + s);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception e) => Write(LogType.Exception, e);
        public static void LogException(Exception e, Object context) => Write(LogType.Exception, e);
        public static void Assert(bool condition, object message = null) { if (!condition) Write(LogType.Assert, message ?? "Assertion failed"); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32, Lumin = 33,
        Stadia = 34, CloudRendering = 35, GameCoreXboxSeries = 36, GameCoreXboxOne = 37, PS5 = 38
    }

    public static class Application
    {
        static string Norm(string p) => p?.Replace('\\', '/');
        static string _data = Norm(Path.Combine(AppContext.BaseDirectory, "Data")), _persist;
        /// <summary>Set by the start: the game's data folder (Resources/ lives under it).</summary>
        public static string dataPath { get => _data; set => _data = Norm(value); }
        public static string persistentDataPath { get => _persist ?? Norm(Path.Combine(Path.GetTempPath(), "GamePersistent")); set => _persist = Norm(value); }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool runInBackground { get; set; }
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// The exit code is ignored here, while Unity hands it to the process on exit; this only
        /// sets the engine's quit flag.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>Set by the start (default 1280x720).</summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        static Rect? _safe;
        public static Rect safeArea { get => _safe ?? new Rect(0, 0, width, height); set => _safe = value; }
    }

    /// <summary>
    /// A plain string held in memory, not the operating system clipboard as in Unity.
    /// </summary>
    public static class GUIUtility { public static string systemCopyBuffer { get; set; } = ""; }

    // Keeps the values in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}
