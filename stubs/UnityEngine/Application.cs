// Stand-in for the Unity engine (UnityEngine): the application, screen, input, time, log, settings and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadLevel(string name) { Player.levelToLoad = name; }

        public static void OpenURL(string url) { Console.WriteLine("url " + url); }
    }

    public static class Screen
    {
        private static ScreenOrientation s_orientation;

        public static int width { get; internal set; } = 480;
        public static int height { get; internal set; } = 800;

        /// <summary>Portrait puts the longer side upright, landscape across.</summary>
        public static ScreenOrientation orientation
        {
            get { return s_orientation; }
            set
            {
                s_orientation = value;
                if ((value == ScreenOrientation.Portrait) != (width <= height))
                {
                    (width, height) = (height, width);
                }
            }
        }
    }

    public static class Input
    {
        internal static bool mouseButton;

        public static bool multiTouchEnabled { get; set; }

        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Player.FrameStep; } }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in a small file in the working directory, written at each change.</summary>
    public static class PlayerPrefs
    {
        private const string FILE = "playerprefs.json";

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FILE) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE)) : new Dictionary<string, string>();
        }

        private static void Change(Action<Dictionary<string, string>> change)
        {
            var prefs = Load();
            change(prefs);
            File.WriteAllText(FILE, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }
        public static void DeleteKey(string key) { Change(p => p.Remove(key)); }
        public static int GetInt(string key, int defaultValue = 0) { return Load().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Change(p => p[key] = value.ToString()); }
        public static string GetString(string key) { return Load().GetValueOrDefault(key, ""); }
        public static void SetString(string key, string value) { Change(p => p[key] = value); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return new Resource { build = Player.resources[path] }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
