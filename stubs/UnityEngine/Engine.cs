// Stand-in for the Unity engine: application, preferences, screen, time, input, log and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11 }

    public enum KeyCode { Escape = 27 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public static class Application
    {
        internal static int level;

        /// <summary>
        /// The platform is always Android in this stub, while Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get { return level; } }
        public static string loadedLevelName { get { return level < Player.Levels.Length ? Player.Levels[level] : string.Empty; } }
        public static bool isLoadingLevel { get { return Player.pendingLevel >= 0; } }

        // The load happens at the end of the frame.
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Player.Levels.Length) { Debug.LogError("Level " + index + " is not in the build list"); return; }
            Player.pendingLevel = index;
        }

        public static void LoadLevel(string name)
        {
            int index = Array.FindIndex(Player.Levels, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) { Debug.LogError("Level '" + name + "' is not in the build list"); return; }
            Player.pendingLevel = index;
        }

        /// <summary>
        /// Only records the address in Player.LastUrl and logs it, while Unity hands the address to
        /// the system to open.
        /// </summary>
        public static void OpenURL(string url) { Player.LastUrl = url; Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets Player.QuitRequested and logs, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { Player.QuitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        // One line a key: type (i or s), escaped key, escaped value.
        public static void Save()
        {
            // With no file set through Player.PrefsFile, saving does nothing and the values live
            // only in memory, while Unity writes them to the platform's own storage.
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
            {
                string v = Uri.UnescapeDataString(f[2]);
                values[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }
    }

    public static class Screen
    {
        internal static int w = 960, h = 640;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Player.MousePosition; } }
        /// <summary>
        /// Only button 0 can read as down here, while Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Player.MouseDown; }
        public static bool GetKey(KeyCode key) { return Player.Keys.Contains(key); }
    }

    public static class Debug
    {
        static void Write(string line) { Player.Log.Add(line); Console.WriteLine(line); }
        public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class Font : Object { }

    public class GUISkin : Object { }

    // Immediate-mode GUI: answers the host's click point and typed text during OnGUI.
    public static class GUI
    {
        public static GUISkin skin { get; set; }

        public static bool Button(Rect position, string text)
        {
            return Player.GuiClick.HasValue && position.Contains(Player.GuiClick.Value);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            string s = text ?? string.Empty;
            foreach (char c in Player.TypedText ?? string.Empty)
                s = c != '\b' ? s + c : s.Length > 0 ? s.Substring(0, s.Length - 1) : s; // '\b' is the delete key
            return s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
    }
}
