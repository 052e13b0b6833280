// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode and Screen: there is no keyboard or touch screen;
// the host presses keys (KeyCode.Escape is the Android back key) and sets touches for the next frame, and the
// mouse follows the first touch as Unity's simulateMouseWithTouches does. The screen is 1280 x 720.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> keyDownFrames = new Dictionary<KeyCode, int>();
        private static Touch[] frameTouches = new Touch[0];
        private static int touchFrame = -1;

        static Input()
        {
            Engine.ResetHooks.Add(() =>
            {
                keyDownFrames.Clear();
                frameTouches = new Touch[0];
                touchFrame = -1;
            });
        }

        /// <summary>True during the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return keyDownFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        /// <summary>True while the key is held: a key the host presses is held for one frame.</summary>
        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }

        public static Touch[] touches { get { return (Touch[])Current.Clone(); } }

        public static int touchCount { get { return Current.Length; } }

        public static Touch GetTouch(int index) { return Current[index]; }

        public static Vector3 mousePosition
        {
            get { return Current.Length > 0 ? (Vector3)Current[0].position : Vector3.zero; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Current.Length > 0 && Current[0].phase != TouchPhase.Ended && Current[0].phase != TouchPhase.Canceled;
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Current.Length > 0 && Current[0].phase == TouchPhase.Began; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && Current.Length > 0 && Current[0].phase == TouchPhase.Ended; }

        private static Touch[] Current { get { return touchFrame == Time.frameCount ? frameTouches : new Touch[0]; } }

        // ---- for the host ----

        /// <summary>For the host: the key goes down in the next frame (GetKeyDown and GetKey are true during that frame only).</summary>
        public static void PressKey(KeyCode key) { keyDownFrames[key] = Time.frameCount + 1; }

        /// <summary>For the host: the touches of the next frame (none in the frames after, unless set again).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            frameTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
            touchFrame = Time.frameCount + 1;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 320f; } }
    }

    /// <summary>Unity's key codes (the values Unity gives them).</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
