// Stand-in for the engine's runtime services: Time, Input, Application, Resources, Debug,
// PlayerPrefs (kept in a file the host names) and GUI.Label (kept for the host to print).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static float realTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool button;
        internal static Vector3 position;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked, and every other button reads as up; Unity reports the right
        /// and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
        public static Vector3 mousePosition { get { return position; } }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // What the host registered under the name, else a .json text file in the output's Resources folder.
        public static Object Load(string path)
        {
            Object registered;
            if (Engine.resources.TryGetValue(path, out registered)) return registered;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message)
        {
            Engine.ErrorCount++;
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        internal static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        internal static IReadOnlyDictionary<string, string> All { get { return values; } }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
    }
}
