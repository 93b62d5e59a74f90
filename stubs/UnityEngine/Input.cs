// Stand-in for the Unity engine: keyboard and mouse input. The host and the tests set it through
// Hold, Release, Press and SetAxis; the scripts read it as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Stand-in only: the key goes down and stays down.</summary>
        public static void Hold(KeyCode key) { if (held.Add(key)) down.Add(key); }

        /// <summary>Stand-in only: the key comes up.</summary>
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        /// <summary>Stand-in only: down for this frame, up on the next.</summary>
        public static void Press(KeyCode key) { Hold(key); releaseNext.Add(key); }

        /// <summary>Stand-in only: an axis value for this frame ("Mouse X", "Mouse Y", "Mouse ScrollWheel").</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); axes.Clear();
            foreach (KeyCode k in releaseNext) Release(k);
            releaseNext.Clear();
        }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear(); }

        /// <summary>"g" is KeyCode.G, "1" is KeyCode.Alpha1.</summary>
        public static KeyCode KeyByName(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(KeyByName(name));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
    }
}
