// Stand-in for the Unity engine (not Unity itself): the legacy Input class, read from the key,
// button and axis states the host sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> heldLastFrame = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Host: holds or lets go a key ("escape", "b") or a button ("Jump").
        /// </summary>
        public static void Set(string keyOrButton, bool down)
        {
            if (down) { held.Add(keyOrButton); } else { held.Remove(keyOrButton); }
        }

        /// <summary>
        /// Host: sets an axis ("Vertical", "Horizontal").
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void Clear()
        {
            held.Clear();
            heldLastFrame.Clear();
            axes.Clear();
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        public static bool anyKey
        {
            get { return held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return !heldLastFrame.IsSupersetOf(held); }
        }

        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(string name) { return held.Contains(name) && !heldLastFrame.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
        public static bool GetButton(string buttonName) { return GetKey(buttonName); }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !held.Contains(buttonName) && heldLastFrame.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }
}
