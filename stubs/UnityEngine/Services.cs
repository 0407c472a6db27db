// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, PlayerPrefs
// (in memory for the run), Debug (standard output), Random and AudioListener.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        // Pixels, origin bottom left.
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName { get; internal set; } = "";
        // There is no browser: the last URL opened is kept.
        public static string openedURL { get; private set; }

        // Loads when this frame is over, before the next frame's updates.
        public static void LoadLevel(string name) { EngineLoop.levelToLoad = name; }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Open URL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // max is left out.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
