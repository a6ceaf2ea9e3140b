// A plain stand-in for Standard Assets' cross-platform input, so the game's scripts can run outside Unity.
// The on-screen controls' side (the host) presses buttons and sets axes; the scripts read them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // True only during the frame in which the button was pressed.
        public static bool GetButtonDown(string name) => pressed.TryGetValue(name, out int frame) && frame == Time.frameCount;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static void SetButtonDown(string name) => pressed[name] = Time.frameCount;
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Clear()
        {
            pressed.Clear();
            axes.Clear();
        }
    }
}
