// Stand-in for the game engine (not the engine itself): time, input fed by the host, screen,
// application and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None, Space, Pause, A, D, E, W, X, Z,
        Keypad1, Keypad2, Keypad3, Keypad4, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        static Vector3 mouse, nextMouse;
        static bool button, lastButton, nextButton;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        // For the host: what the mouse and keyboard do on the next frame.
        public static void Set(Vector2 mousePosition, bool mouseDown, IEnumerable<KeyCode> heldKeys)
        {
            nextMouse = mousePosition;
            nextButton = mouseDown;
            nextKeys = new HashSet<KeyCode>(heldKeys ?? new KeyCode[0]);
        }

        internal static void BeginFrame()
        {
            lastButton = button; button = nextButton; mouse = nextMouse;
            lastKeys = keys; keys = nextKeys;
        }

        internal static void Reset()
        {
            mouse = nextMouse = Vector3.zero;
            button = lastButton = nextButton = false;
            keys = new HashSet<KeyCode>(); lastKeys = new HashSet<KeyCode>(); nextKeys = new HashSet<KeyCode>();
        }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Button 0 is the only one tracked, here and in the two methods below, so other buttons
        /// never read as held, pressed or released, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && button && !lastButton; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && !button && lastButton; }
        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !lastKeys.Contains(k); }
        // A desktop has no touch screen.
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size that no window changes, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width = 480;
        public static int height = 320;
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed on every host system, whereas Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        // For the host: the file the preferences are kept in; what it holds is read now.
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
    }
}
