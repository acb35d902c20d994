// A stand-in for the Unity engine: time, input, platform values, saved preferences, resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static float time;
    }

    public enum KeyCode { A, D, S, W, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws for an axis not set up in its
        /// input settings.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            if (buttonName == "Horizontal") return down.Overlaps(new[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.A, KeyCode.D });
            if (buttonName == "Vertical") return down.Overlaps(new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.W, KeyCode.S });
            // Any other name gives false, unlike Unity, which throws for a button not set up in
            // its input settings.
            return false;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string dataPath { get; internal set; }
        public static RuntimePlatform platform { get; internal set; }
        public static NetworkReachability internetReachability { get; internal set; }

        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        static string s_id;

        // Stable on one machine: made from its machine id, else its name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    s_id = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return s_id;
            }
        }

        /// <summary>
        /// Always 0, unlike Unity, which reports the graphics card's identifier.
        /// </summary>
        public static int graphicsDeviceID { get { return 0; } }
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static bool fullScreen = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Values live in memory; Save writes them as key=value lines to the file the host sets, and they
    // are read from it at first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        internal static string path;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (path != null && File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) s_values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
                return s_values;
            }
        }

        internal static void Forget() { s_values = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            // Values are kept as untyped strings, so a key set with SetInt or SetFloat can be read
            // with another getter, unlike Unity, which gives the default value for a key of
            // another type.
            return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0); }

        public static float GetFloat(string key, float defaultValue)
        {
            string s;
            float v;
            return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            if (path == null) return;
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static string folder;

        // An object the host registered under the path, else the text file <path>.txt as it is.
        public static Object Load(string path)
        {
            Object o;
            if (registered.TryGetValue(path, out o)) return o;
            string file = Path.Combine(folder, path + ".txt");
            // Only .txt files load, and each call makes a new TextAsset, unlike Unity, which loads
            // other text extensions and gives back the same asset each time.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public class AudioSource : Behaviour { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour { }

    public class Collider : Component { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine
{
    // CameraFollow names it in a using alias and calls nothing of it.
    public static class Random { }
}
