// Stand-in for the Unity engine: Input (touches fed by the player's tap and drag commands, the mouse emulated
// from the first touch, bottom-left origin as in Unity) and the on-screen keyboard, answered by the player's type command.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Each queued entry is one frame's touch of finger 0, in GUI (top-left origin) coordinates.
        struct Step { public TouchPhase phase; public Vector2 gui; }

        static readonly Queue<Step> s_queue = new Queue<Step>();
        static Touch[] s_touches = new Touch[0];
        static Vector2 s_startGui, s_lastGui;
        static Vector3 s_mouse;

        /// <summary>
        /// This stub gives at most one touch, always finger 0, unlike Unity, which reports every
        /// finger on the screen.
        /// </summary>
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static Vector3 mousePosition { get { return s_mouse; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Began; }

        static Vector2 ToScreen(Vector2 gui) { return new Vector2(gui.x, Screen.height - gui.y); }

        public static void StandInBeginFrame()
        {
            if (s_queue.Count == 0) { s_touches = new Touch[0]; return; }
            Step s = s_queue.Dequeue();
            if (s.phase == TouchPhase.Began) { s_startGui = s.gui; s_lastGui = s.gui; }
            Touch t = new Touch();
            t.fingerId = 0;
            t.phase = s.phase;
            t.position = ToScreen(s.gui);
            t.deltaPosition = ToScreen(s.gui) - ToScreen(s_lastGui);
            // Unity gives the time since the touch's values last changed; this stub gives the
            // frame's delta time.
            t.deltaTime = Time.deltaTime;
            // Always 1 in this stub, whereas Unity counts quick repeated taps.
            t.tapCount = 1;
            if (t.phase == TouchPhase.Moved && t.deltaPosition == Vector2.zero) t.phase = TouchPhase.Stationary;
            s_lastGui = s.gui;
            s_touches = new[] { t };
            s_mouse = new Vector3(t.position.x, t.position.y, 0f);
        }

        public static void StandInTap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            s_queue.Enqueue(new Step { phase = TouchPhase.Began, gui = p });
            s_queue.Enqueue(new Step { phase = TouchPhase.Ended, gui = p });
        }

        public static void StandInDrag(float x1, float y1, float x2, float y2, int n)
        {
            Vector2 a = new Vector2(x1, y1), b = new Vector2(x2, y2);
            s_queue.Enqueue(new Step { phase = TouchPhase.Began, gui = a });
            for (int i = 1; i <= n; i++) s_queue.Enqueue(new Step { phase = TouchPhase.Moved, gui = a + (b - a) * ((float)i / n) });
            s_queue.Enqueue(new Step { phase = TouchPhase.Ended, gui = b });
        }

        // For the GUI: this frame's first touch in GUI coordinates, and where it began.
        internal static bool StandInGuiTouch(out Vector2 now, out Vector2 start, out TouchPhase phase)
        {
            now = s_lastGui; start = s_startGui;
            phase = s_touches.Length > 0 ? s_touches[0].phase : TouchPhase.Canceled;
            return s_touches.Length > 0;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress
    }

    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard s_open;

        public string text;
        public bool done;
        public bool active;

        public static bool visible { get { return s_open != null && s_open.active; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
        {
            s_open = new TouchScreenKeyboard();
            s_open.text = text ?? "";
            s_open.active = true;
            Debug.Log("TouchScreenKeyboard open: \"" + s_open.text + "\"");
            return s_open;
        }

        /// <summary>Types the text into the open keyboard and closes it; false when none is open.</summary>
        public static bool StandInType(string text)
        {
            if (!visible) { Debug.Log("TouchScreenKeyboard: none open"); return false; }
            s_open.text = text;
            s_open.done = true;
            s_open.active = false;
            return true;
        }
    }
}
