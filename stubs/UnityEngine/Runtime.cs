// Stand-in for the Unity engine: time, input set by the host, Debug, PlayerPrefs kept in a file,
// Resources loaded from the Resources folder beside the program, Screen, Application, waits and
// the Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)real;
        /// <summary>
        /// Fixed at 0.02 s and read-only here; in Unity fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        internal static void Advance(float frameTime)
        {
            real += frameTime;
            deltaTime = frameTime * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = real = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
    }

    /// <summary>Input state, set by the host.</summary>
    public static class Input
    {
        public static float horizontal;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Math.Sign(horizontal) : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);

        internal static void Reset()
        {
            horizontal = 0;
            keys.Clear();
            buttons.Clear();
            mouseButtons.Clear();
        }
    }

    /// <summary>Log lines are kept for the host to print.</summary>
    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message) => lines.Add(message?.ToString());
        public static void LogError(object message) => lines.Add("Error: " + message);
    }

    /// <summary>Integer preferences, written to a file on each change so that they last between runs.</summary>
    public static class PlayerPrefs
    {
        private static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        private static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Loads from the Resources folder copied beside the program: a .ttf as a Font, else a Sprite.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (found == null) return null;
            string name = Path.GetFileNameWithoutExtension(found);
            return Path.GetExtension(found) == ".ttf" ? new Font { name = name } : (Object)new Sprite(name, new Vector2(1, 1));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here; Unity reports the real size of the game window or screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only Default gives a layer here; Unity also knows its built-in layers, such as UI, and
        /// those named in the project settings, which all give -1 in this stub.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
