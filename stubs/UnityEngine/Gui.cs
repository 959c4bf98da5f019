// Stand-in for the engine (not the engine itself): immediate-mode GUI calls, in screen pixels with
// y down. Nothing is drawn: each frame keeps a list of what it would draw, and a press goes to the
// control that the last frame drew under it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Drawn
    {
        public string kind, caption, value;
        public Rect rect;
        public bool inWindow;

        public override string ToString()
        {
            return kind + " \"" + caption + "\" " + rect + (value == null ? "" : " = " + value);
        }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string textIn) { text = textIn; }
    }

    public class GUIStyle
    {
        public const float charWidth = 8, lineHeight = 16;
        public Vector2 contentOffset;

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = (content.text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = System.Math.Max(longest, line.Length);
            return new Vector2(longest * charWidth, lines.Length * lineHeight);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            int perLine = System.Math.Max(1, (int)(width / charWidth));
            int count = 0;
            foreach (string line in (content.text ?? "").Split('\n'))
                count += System.Math.Max(1, (line.Length + perLine - 1) / perLine);
            return count * lineHeight;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle[] customStyles = { new GUIStyle() };
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int widthIn, int heightIn) { width = widthIn; height = heightIn; }
    }

    public class GUILayoutOption
    {
        internal float width = -1;
        internal bool expand;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin;

        static List<Drawn> drawn = new List<Drawn>(), last = new List<Drawn>();
        static Vector2 offset;
        static bool inWindow;
        static Drawn clicked;
        static int slider;
        static readonly Dictionary<int, float> sliderSet = new Dictionary<int, float>();

        public static List<Drawn> LastFrame { get { return last; } }
        public static void SetSlider(int n, float value) { sliderSet[n] = value; }

        internal static void Reset()
        {
            drawn = new List<Drawn>();
            last = new List<Drawn>();
            sliderSet.Clear();
            clicked = null;
            skin = null;
        }

        // Finds the button, toggle or slider that the last frame drew at the point, a window's first.
        internal static bool Press(Vector2 p)
        {
            clicked = last.FindLast(d => d.inWindow && d.kind != "Label" && d.rect.Contains(p))
                ?? last.FindLast(d => d.kind != "Label" && d.kind != "Window" && d.rect.Contains(p));
            return clicked != null;
        }

        internal static void BeginFrame()
        {
            drawn = new List<Drawn>();
            offset = Vector2.zero;
            slider = 0;
            GUILayout.groups.Clear();
        }

        internal static void EndFrame()
        {
            last = drawn;
            clicked = null;
            sliderSet.Clear();
        }

        // Records the control; true when it is the one that the frame's press went to.
        internal static bool Control(string kind, string caption, Rect r, string value)
        {
            Drawn d = new Drawn { kind = kind, caption = caption, value = value, inWindow = inWindow,
                rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height) };
            drawn.Add(d);
            bool fHit = clicked != null && clicked.kind == kind && clicked.caption == caption
                && clicked.rect.ToString() == d.rect.ToString();
            if (fHit) clicked = null;
            return fHit;
        }

        public static bool Button(Rect r, string text) { return Control("Button", text, r, null); }
        /// <summary>
        /// The style is ignored here, unlike Unity, which draws and sizes the button with it.
        /// </summary>
        public static bool Button(Rect r, string text, GUIStyle style) { return Control("Button", text, r, null); }
        public static bool Button(Rect r, Texture tex, GUIStyle style) { return Control("Button", tex.name, r, null); }
        public static void Label(Rect r, string text) { Control("Label", text, r, null); }
        public static void Label(Rect r, Texture tex) { Control("Label", tex.name, r, null); }
        public static void Label(Rect r, string text, GUIStyle style) { Control("Label", text, r, null); }
        public static void Label(Rect r, Texture tex, GUIStyle style) { Control("Label", tex.name, r, null); }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { Control("Label", content.text, r, null); }

        // Returns the value that the host set for this slider of the frame, else its own.
        internal static float Slider(Rect r, float value, float min, float max)
        {
            float set;
            if (sliderSet.TryGetValue(slider++, out set)) value = Mathf.Max(min, System.Math.Min(max, set));
            Control("Slider", "", r, value.ToString("0.##"));
            return value;
        }

        public static float HorizontalSlider(Rect r, float value, float min, float max) { return Slider(r, value, min, max); }

        /// <summary>
        /// The rectangle always comes back as given, unlike Unity, which can return a rect moved by
        /// dragging the window.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            Control("Window", title, r, null);
            Push(r.x, r.y);
            inWindow = true;
            func(id);
            inWindow = false;
            Pop();
            return r;
        }

        /// <summary>
        /// Nothing is clipped and the scroll position comes back unchanged, unlike Unity, where the
        /// user's scrolling changes the returned value.
        /// </summary>
        public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysHorizontal, bool alwaysVertical)
        {
            Push(r.x - scroll.x, r.y - scroll.y);
            return scroll;
        }

        public static void EndScrollView() { Pop(); }

        // What a window, a scroll view or an area holds is drawn relative to its corner.
        static readonly Stack<Vector2> saved = new Stack<Vector2>();
        internal static void Push(float x, float y)
        {
            saved.Push(offset);
            offset = new Vector2(offset.x + x, offset.y + y);
        }
        internal static void Pop() { offset = saved.Pop(); }
    }

    public static class GUILayout
    {
        const float spacing = 4, flexible = 10;

        internal class Group
        {
            public float x, y, left, width, rowHeight;
            public bool horizontal;
        }

        internal static readonly Stack<Group> groups = new Stack<Group>();

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption { expand = expand }; }

        public static void BeginArea(Rect r)
        {
            GUI.Push(r.x, r.y);
            groups.Push(new Group { width = r.width });
        }

        public static void EndArea()
        {
            groups.Pop();
            GUI.Pop();
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Group g = groups.Peek();
            groups.Push(new Group { x = g.x, y = g.y, left = g.x, width = g.width - (g.x - g.left), horizontal = true });
        }

        public static void EndHorizontal()
        {
            Group row = groups.Pop();
            Advance(groups.Peek(), row.x - row.left, row.rowHeight);
        }

        /// <summary>
        /// Takes a fixed 10 pixels plus spacing, unlike Unity, where flexible space grows to fill
        /// what the group leaves over.
        /// </summary>
        public static void FlexibleSpace()
        {
            Advance(groups.Peek(), flexible, flexible);
        }

        static void Advance(Group g, float w, float h)
        {
            if (g.horizontal)
            {
                g.x += w + spacing;
                g.rowHeight = Mathf.Max(g.rowHeight, h);
            }
            else
                g.y += h + spacing;
        }

        // The next rectangle of the group for content of the given natural size.
        static Rect Next(Vector2 size, GUILayoutOption[] options)
        {
            Group g = groups.Peek();
            float w = size.x;
            foreach (GUILayoutOption o in options)
            {
                if (o.width >= 0) w = o.width;
                if (o.expand) w = g.width - (g.x - g.left);
            }
            Rect r = new Rect(g.x, g.y, w, size.y);
            Advance(g, w, size.y);
            return r;
        }

        static Rect Next(string text, GUILayoutOption[] options)
        {
            return Next(new GUIStyle().CalcSize(new GUIContent(text)), options);
        }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Control("Button", text, Next(text, options), null); }
        /// <summary>
        /// The style is ignored, as in GUI.Button.
        /// </summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Control("Label", text, Next(text, options), null); }
        public static void Label(Texture tex, params GUILayoutOption[] options)
        {
            GUI.Control("Label", tex.name, Next(new Vector2(tex.width, tex.height), options), null);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            bool fClicked = GUI.Control("Toggle", text, Next(text, options), value.ToString());
            return fClicked ? !value : value;
        }

        public static float HorizontalSlider(float value, float min, float max, params GUILayoutOption[] options)
        {
            Group g = groups.Peek();
            return GUI.Slider(Next(new Vector2(g.width - (g.x - g.left), GUIStyle.lineHeight), options), value, min, max);
        }
    }
}
