// Stand-in for the Unity engine (UnityEngine): Input as the host sets it, KeyCode, Touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // Held states, and the down/up edges that last for the next frame
        static Vector3 _mousePosition;
        static bool _mouseHeld, _mouseDown, _mouseUp;
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> _buttonsHeld = new HashSet<string>(), _buttonsDown = new HashSet<string>(), _buttonsUp = new HashSet<string>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return _mousePosition; } }
        /// <summary>
        /// Only button 0 is modelled: buttons 1 and 2, which Unity reports, always give false here.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        /// <summary>
        /// Unknown button names give false here, while Unity throws an ArgumentException for a
        /// button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return _buttonsHeld.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return _buttonsDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return _buttonsUp.Contains(buttonName); }
        /// <summary>
        /// An axis never set gives 0 here, where Unity throws an ArgumentException for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        internal static void SetMouse(float x, float y, bool down)
        {
            _mousePosition = new Vector3(x, y, 0f);
            if (down && !_mouseHeld) _mouseDown = true;
            if (!down && _mouseHeld) _mouseUp = true;
            _mouseHeld = down;
        }
        internal static void PressKey(KeyCode key) { _keysDown.Add(key); }
        internal static void SetButton(string name, bool down)
        {
            if (down && _buttonsHeld.Add(name)) _buttonsDown.Add(name);
            if (!down && _buttonsHeld.Remove(name)) _buttonsUp.Add(name);
        }
        internal static void SetAxis(string name, float value) { _axes[name] = value; }

        internal static void ClearEdges()
        {
            _mouseDown = _mouseUp = false;
            _keysDown.Clear();
            _buttonsDown.Clear();
            _buttonsUp.Clear();
        }

        internal static void Reset()
        {
            ClearEdges();
            _mousePosition = Vector3.zero;
            _mouseHeld = false;
            _buttonsHeld.Clear();
            _axes.Clear();
        }
    }
}
