// Stand-in for Unity's Time, Debug, Screen and Application (UnityEngine), not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Simulated clock: advances only by EngineHost frames (FrameDeltaTime, scaled by timeScale).</summary>
    public static class Time
    {
        internal static double timeD, unscaledTimeD;
        static float scale = 1f;
        internal static void ResetClock() { timeD = unscaledTimeD = 0; scale = 1f; }
        internal static void Advance(float dt) { timeD += dt * scale; unscaledTimeD += dt; }

        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float deltaTime => EngineHost.FrameDeltaTime * scale;
        public static float time => (float)timeD;
    }

    /// <summary>Log lines go to stdout and EngineHost.Log.</summary>
    public static class Debug
    {
        static void Write(string tag, string msg)
        {
            EngineHost.Log.Add(msg);
            Console.WriteLine(tag + msg);
        }
        public static void Log(object message) => Write("", message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] ", message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("[Error] ", message?.ToString() ?? "Null");
        /// <summary>Logged as "Type: message" (stdout gets the stack trace too).</summary>
        public static void LogException(Exception exception)
        {
            EngineHost.Log.Add(exception.GetType().Name + ": " + exception.Message);
            Console.WriteLine("[Exception] " + exception);
        }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>A fixed 1920x1080 screen.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Application facts; OpenURL and Quit are recorded, not performed.</summary>
    public static class Application
    {
        /// <summary>Every URL passed to OpenURL since Reset.</summary>
        public static List<string> OpenedURLs = new List<string>();
        /// <summary>How many times Quit was called since Reset.</summary>
        public static int QuitCount;
        internal static void ResetState() { OpenedURLs.Clear(); QuitCount = 0; }

        public static string identifier => "com.example.zombiedefence";
        public static bool isPlaying => true;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("[OpenURL] " + url); }
        public static void Quit() { QuitCount++; Console.WriteLine("[Quit]"); }
    }
}
