// Stand-in for Unity's immediate-mode GUI (OnGUI menus). Nothing is drawn: each control gets its
// rect (GUILayout stacks them in the current area) and is kept in GUI.controls for the host. A click
// that the host injects (GUI.Click, GUI top-left coordinates) makes the control under it act for
// one frame: Button returns true, Toggle flips, a slider takes the clicked value, a TextField
// takes GUI.typedText.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GUIControl
    {
        public string kind, text, name;
        public Rect rect;
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Copies nothing, so the new style keeps fontSize 0; Unity's copy constructor takes over
        /// the settings of the style it is given.
        /// </summary>
        public GUIStyle(GUIStyle other) { }
        public int fontSize;
    }
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2? click, pendingClick;
        static string nextName, focused = "";
        static List<GUIControl> building = new List<GUIControl>();
        /// <summary>The controls of the last OnGUI pass, in order.</summary>
        public static List<GUIControl> controls = new List<GUIControl>();
        /// <summary>What the host types into the TextField it clicks.</summary>
        public static string typedText;
        public static Color color = Color.white;
        public static bool enabled = true;
        /// <summary>
        /// Nothing in this stub reads depth, so it has no effect on which control gets a click. In
        /// Unity, depth orders overlapping OnGUI calls.
        /// </summary>
        public static int depth;

        // Host side.
        public static void Click(Vector2 position) { pendingClick = position; }
        /// <summary>Clicks the centre of the last pass's control with this text (or name); false if none.</summary>
        public static bool Click(string textOrName)
        {
            GUIControl c = controls.FirstOrDefault(k => k.text == textOrName || k.name == textOrName);
            if (c == null) return false;
            Click(new Vector2(c.rect.x + c.rect.width / 2, c.rect.y + c.rect.height / 2));
            return true;
        }

        internal static void Reset() { groups.Clear(); click = pendingClick = null; nextName = null; focused = ""; controls = new List<GUIControl>(); building = new List<GUIControl>(); typedText = null; GUILayout.Reset(); }
        internal static void BeginFrame() { click = pendingClick; pendingClick = null; building = new List<GUIControl>(); groups.Clear(); GUILayout.Reset(); }
        internal static void EndFrame() { controls = building; click = null; typedText = null; }

        internal static bool Hit(string kind, Rect r, string text)
        {
            Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
            Rect abs = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
            building.Add(new GUIControl { kind = kind, text = text, name = nextName, rect = abs });
            nextName = null;
            if (!enabled || click == null || !abs.Contains(click.Value)) return false;
            if (kind != "Box" && kind != "Label") { click = null; return true; }
            return false;
        }
        internal static Rect LastRect { get { return building[building.Count - 1].rect; } }

        public static void SetNextControlName(string name) { nextName = name; }
        /// <summary>
        /// Only records the name. Clicking a TextField does not move focus in this stub, whereas in
        /// Unity a clicked text field takes keyboard focus.
        /// </summary>
        public static void FocusControl(string name) { focused = name; }
        public static string GetNameOfFocusedControl() { return focused; }

        public static void BeginGroup(Rect position)
        {
            Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
            groups.Push(new Vector2(o.x + position.x, o.y + position.y));
        }
        public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

        public static void Box(Rect r, string text) { Hit("Box", r, text); }
        public static void Label(Rect r, string text) { Hit("Label", r, text); }
        public static void Label(Rect r, string text, GUIStyle style) { Hit("Label", r, text); }
        public static bool Button(Rect r, string text) { return Hit("Button", r, text); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Hit("Button", r, text); }
        public static bool Toggle(Rect r, bool value, string text) { return Hit("Toggle", r, text) ? !value : value; }
        public static float HorizontalSlider(Rect r, float value, float left, float right)
        {
            Vector2? c = click;
            if (!Hit("Slider", r, value.ToString())) return value;
            Rect abs = LastRect;
            return left + (right - left) * Mathf.Clamp01((c.Value.x - abs.x) / abs.width);
        }
        public static string TextField(Rect r, string text) { return TextField(r, text, int.MaxValue); }
        public static string TextField(Rect r, string text, int maxLength)
        {
            if (!Hit("TextField", r, text) || typedText == null) return text;
            return typedText.Length > maxLength ? typedText.Substring(0, maxLength) : typedText;
        }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        const float LineHeight = 21, Spacing = 4;
        static readonly Stack<Rect> areas = new Stack<Rect>();
        static readonly Stack<float> cursors = new Stack<float>();
        internal static void Reset() { areas.Clear(); cursors.Clear(); }

        static Rect Next(float height)
        {
            Rect area = areas.Count > 0 ? areas.Peek() : new Rect(0, 0, Screen.width, Screen.height);
            float y = cursors.Count > 0 ? cursors.Pop() : 0;
            cursors.Push(y + height + Spacing);
            return new Rect(area.x, area.y + y, area.width, height);
        }

        public static void BeginArea(Rect r) { areas.Push(r); cursors.Push(0); }
        public static void EndArea() { if (areas.Count > 0) { areas.Pop(); cursors.Pop(); } }
        public static void Space(float pixels) { Next(pixels - Spacing); }
        /// <summary>
        /// The layout options are ignored here, so every layout control takes the full area width
        /// and one line height. Unity sizes a control by options such as width or height.
        /// </summary>
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(Next(LineHeight), text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(LineHeight), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(LineHeight), text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(Next(LineHeight), value, text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(Next(LineHeight), text); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.TextField(Next(LineHeight), text, maxLength); }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options)
        {
            return GUI.HorizontalSlider(Next(LineHeight), value, left, right);
        }
    }
}
