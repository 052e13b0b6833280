// Stand-in for UnityEngine.Input, KeyCode and Screen: there is no keyboard or touch screen; the host presses keys
// (KeyCode.Escape is the Android back key). The screen is 1280 x 720.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> keyDownFrames = new Dictionary<KeyCode, int>();

        static Input()
        {
            Engine.ResetHooks.Add(keyDownFrames.Clear);
        }

        /// <summary>True during the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return keyDownFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // ---- for the host ----

        /// <summary>For the host: the key goes down in the next frame (GetKeyDown is true during that frame only).</summary>
        public static void PressKey(KeyCode key) { keyDownFrames[key] = Time.frameCount + 1; }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Unity's key codes (the values Unity gives them).</summary>
    public enum KeyCode
    {
        Escape = 27,
        B = 98
    }
}
