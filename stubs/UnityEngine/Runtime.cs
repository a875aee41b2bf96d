// Stand-in for the Unity 4 engine: Time, Application, PlayerPrefs, Input, Debug and the small types
// around them. The host (Engine) drives their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The clock, loaded level, prefs and input are static values that Engine sets. PlayerPrefs
    /// keep values only in memory for the run, unlike Unity, which saves them. LoadLevel and Quit
    /// only set flags on Engine.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, WindowsWebPlayer, Android }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform = RuntimePlatform.WindowsWebPlayer;
        public static void LoadLevel(int index) { Engine.levelToLoad = index; }
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : "";
        }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static KeyCode keyDown;
        public static Touch[] touches { get { return current; } }
        public static int touchCount { get { return current.Length; } }
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
