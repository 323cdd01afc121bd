// Stand-in for the Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput):
// virtual axes and buttons, set by whatever presses them (the start's typed commands, ButtonHandler).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static bool GetButton(string name) => held.Contains(name);
        /// <summary>True only in the frame of the release.</summary>
        public static bool GetButtonUp(string name) => released.Contains(name);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetButtonDown(string name) => held.Add(name);
        public static void SetButtonUp(string name) { if (held.Remove(name)) released.Add(name); }
        internal static void EndFrame() => released.Clear();
        internal static void Clear() { axes.Clear(); held.Clear(); released.Clear(); }
    }

    public class ButtonHandler : MonoBehaviour
    {
        public string Name;
        public void SetUpState() => CrossPlatformInputManager.SetButtonUp(Name);
    }
}
