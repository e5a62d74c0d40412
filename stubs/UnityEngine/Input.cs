// Stand-in for the Unity engine's device input and screen: a 1280x720 screen, and taps that the host
// makes, seen both as the left mouse button and as one touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TouchPhase { Began = 0, Ended = 3 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The keys the game reads.</summary>
    public enum KeyCode { None, Escape }

    /// <summary>A tap goes down during one frame and up in the next; taps made between frames wait their turn.</summary>
    public static class Input
    {
        static readonly Queue<Vector2> taps = new Queue<Vector2>();
        static Vector2 tap;
        static int downFrame = -2;

        /// <summary>Taps the screen at a point in pixels, from the bottom left.</summary>
        public static void Tap(Vector2 screenPosition) { taps.Enqueue(screenPosition); }
        internal static void NextFrame()
        {
            if (Time.frameCount > downFrame + 1 && taps.Count > 0) { tap = taps.Dequeue(); downFrame = Time.frameCount; }
        }

        static KeyCode key;
        static int keyFrame = -2;

        /// <summary>Presses a key: it is down during the next frame.</summary>
        public static void PressKey(KeyCode code) { key = code; keyFrame = Time.frameCount + 1; }
        public static bool GetKeyDown(KeyCode code) { return code == key && Time.frameCount == keyFrame; }

        public static Vector3 mousePosition { get { return tap; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
        public static bool GetMouseButton(int button) { return GetMouseButtonDown(button); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == downFrame + 1; }
        public static int touchCount { get { return Time.frameCount - downFrame <= 1 ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            return new Touch { position = tap, phase = Time.frameCount == downFrame ? TouchPhase.Began : TouchPhase.Ended };
        }
    }
}

namespace UnityEngine
{
    /// <summary>An event handed to a callback.</summary>
    public class Event
    {
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable }

    /// <summary>The device's on-screen keyboard: the host types into the open one (keyboard TEXT),
    /// which is then done.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Current;
        public string text;
        public bool done;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
        {
            return Current = new TouchScreenKeyboard { text = text };
        }
    }
}
