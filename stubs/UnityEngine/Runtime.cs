// Stand-in for the Unity engine (UnityEngine): Time, Screen, Application, SystemInfo, PlayerPrefs,
// Resources, Debug and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            time = deltaTime = fixedTime = realtimeSinceStartup = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is 640 by 960 unless set, unlike Unity, which reports the real window size
        /// and has no setter.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
        internal static void Reset() { width = 640; height = 960; }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7, Android = 11
    }

    public static class Application
    {
        /// <summary>
        /// Settable here and WindowsEditor by default, unlike Unity, where platform is read-only
        /// and gives the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        internal static string _pendingLevel;

        public static void LoadLevel(string name) { _pendingLevel = name; }
        public static void Quit() { } // the player is the host: nothing to close

        internal static void Reset() { platform = RuntimePlatform.WindowsEditor; _pendingLevel = null; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Settable here and "PC" by default, unlike Unity, where deviceModel is read-only and
        /// comes from the device.
        /// </summary>
        public static string deviceModel { get; set; } = "PC";
        internal static void Reset() { deviceModel = "PC"; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { _values[key] = value; }
        public static void SetString(string key, string value) { _values[key] = value ?? ""; }
        public static void Save() { Host.SavePrefs(); }

        internal static void Clear() { _values.Clear(); }

        // Plain text, one "key=type:value" line each (type int, float or string; \n and \\ escaped in strings)
        internal static void Load(string file)
        {
            _values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('='), colon = equals < 0 ? -1 : line.IndexOf(':', equals);
                if (colon < 0) continue;
                string key = line.Substring(0, equals), type = line.Substring(equals + 1, colon - equals - 1), text = line.Substring(colon + 1);
                if (type == "int" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) _values[key] = i;
                else if (type == "float" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) _values[key] = f;
                else if (type == "string") _values[key] = text.Replace("\\n", "\n").Replace("\\\\", "\\");
            }
        }

        internal static void Write(string file) { File.WriteAllLines(file, Lines()); }

        internal static List<string> Lines()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in _values)
            {
                string text = pair.Value is int i ? "int:" + i.ToString(CultureInfo.InvariantCulture)
                    : pair.Value is float f ? "float:" + f.ToString("R", CultureInfo.InvariantCulture)
                    : "string:" + ((string)pair.Value).Replace("\\", "\\\\").Replace("\n", "\\n");
                lines.Add(pair.Key + "=" + text);
            }
            return lines;
        }

    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            return _assets.TryGetValue(path, out Object asset) && asset && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Printed like any Log line here, unlike Unity, which logs it at error level.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string name) { menuItem = name; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }
}
