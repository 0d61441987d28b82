// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin, GUIUtility). Each frame's
// drawn items are recorded with their screen rect (through groups, scroll views and GUI.matrix) so the player can
// print the screen; Button/RepeatButton/HorizontalSlider answer the player's touches as Unity's mouse emulation does.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
        public GUIStyleState() { }
        internal GUIStyleState(GUIStyleState o) { background = o.background; textColor = o.textColor; }
    }

    public class GUIStyle
    {
        static GUIStyle s_none;

        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(),
            focused = new GUIStyleState(), onNormal = new GUIStyleState(), onHover = new GUIStyleState(),
            onActive = new GUIStyleState(), onFocused = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public bool richText = true;
        public TextClipping clipping;
        public ImagePosition imagePosition;
        public Vector2 contentOffset;
        public float fixedWidth, fixedHeight;
        public bool stretchWidth = true, stretchHeight;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            normal = new GUIStyleState(other.normal); hover = new GUIStyleState(other.hover);
            active = new GUIStyleState(other.active); focused = new GUIStyleState(other.focused);
            onNormal = new GUIStyleState(other.onNormal); onHover = new GUIStyleState(other.onHover);
            onActive = new GUIStyleState(other.onActive); onFocused = new GUIStyleState(other.onFocused);
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
            contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
        }

        public static GUIStyle none { get { return s_none ?? (s_none = new GUIStyle()); } }

        // A simple estimate of the text metrics: characters half the font size wide, lines 1.2 font sizes high.
        float Size { get { return fontSize > 0 ? fontSize : 14; } }
        public float lineHeight { get { return Mathf.Round(Size * 1.2f); } }

        static string[] Lines(GUIContent c) { return (c == null || c.text == null ? "" : c.text).Split('\n'); }

        /// <summary>
        /// No padding, margin or real glyph metrics are used here, so the sizes returned will not
        /// match what Unity's CalcSize measures for the same style.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = Lines(content);
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            Vector2 s = new Vector2(longest * Size * 0.5f, lines.Length * lineHeight);
            if (content != null && content.image != null)
            {
                s.x += content.image.width;
                s.y = Mathf.Max(s.y, content.image.height);
            }
            if (fixedWidth > 0f) s.x = fixedWidth;
            if (fixedHeight > 0f) s.y = fixedHeight;
            return s;
        }

        public float CalcHeight(GUIContent content, float width)
        {
            if (fixedHeight > 0f) return fixedHeight;
            int count = 0;
            int perLine = Math.Max(1, (int)(width / (Size * 0.5f)));
            foreach (string l in Lines(content))
                count += wordWrap ? Math.Max(1, (l.Length + perLine - 1) / perLine) : 1;
            return count * lineHeight;
        }
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;

        public GUIContent(string text) { this.text = text; }

        /// <summary>
        /// Each read builds a fresh instance, whereas Unity's GUIContent.none is a single shared
        /// static object.
        /// </summary>
        public static GUIContent none { get { return new GUIContent(""); } }
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle { name = "box" }, textField = new GUIStyle { name = "textfield" },
            horizontalSlider = new GUIStyle { name = "horizontalslider" },
            horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
    }

    public static class GUI
    {
        public class StandInItem
        {
            public string Kind;     // Texture, Label, Box, Button, RepeatButton, Slider
            public Rect Rect;       // screen rect, top-left origin, after groups, scroll views, clipping and GUI.matrix
            public string Text = "";
            public string Texture = "";
            public Color Color;
            public int Depth;
        }

        struct Clip { public Rect rect; public Vector2 offset; }

        static GUISkin s_defaultSkin, s_skin;
        static Matrix4x4 s_matrix = Matrix4x4.identity;
        static readonly List<Clip> s_clips = new List<Clip>();
        static List<StandInItem> s_items = new List<StandInItem>();
        static List<StandInItem> s_last = new List<StandInItem>();
        static bool s_touchTaken;

        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        public static Color contentColor = Color.white;
        /// <summary>
        /// Only copied into the recorded items. Unlike Unity, it never orders drawing or input
        /// between scripts here.
        /// </summary>
        public static int depth;
        /// <summary>
        /// Never read by Button, RepeatButton or HorizontalSlider in this stub, so controls still
        /// answer touches when this is false. In Unity, disabled controls are drawn dimmed and
        /// ignore input.
        /// </summary>
        public static bool enabled = true;
        public static bool changed;

        public static GUISkin skin
        {
            get
            {
                if (s_skin != null) return s_skin;
                if (s_defaultSkin == null) { s_defaultSkin = new GUISkin(); s_defaultSkin.name = "GameSkin"; }
                return s_defaultSkin;
            }
            set { s_skin = value; }
        }
        public static Matrix4x4 matrix { get { return s_matrix; } set { s_matrix = value; } }

        public static List<StandInItem> StandInLastFrame { get { return s_last; } }

        // ---- frame hooks ----
        public static void StandInBeginFrame()
        {
            s_items = new List<StandInItem>();
            s_touchTaken = false;
            changed = false;
            StandInBeginOnGUI();
        }

        /// <summary>Unity's reset of the GUI state before each script's OnGUI.</summary>
        public static void StandInBeginOnGUI()
        {
            s_matrix = Matrix4x4.identity;
            color = backgroundColor = contentColor = Color.white;
            enabled = true;
            s_skin = null;
            s_clips.Clear();
        }

        public static void StandInEndFrame()
        {
            s_clips.Clear();
            for (int i = 0; i < s_items.Count; i++)
            {
                StandInItem b = s_items[i];
                if ((b.Kind == "Button" || b.Kind == "RepeatButton") && b.Texture == "") b.Texture = TextureUnder(i);
            }
            s_last = s_items;
        }

        // The name of the texture drawn at (nearly) the same rect as the button, else of the latest smaller texture
        // drawn before it under its centre.
        static string TextureUnder(int i)
        {
            Rect r = s_items[i].Rect;
            for (int pass = 0; pass < 2; pass++)
                for (int d = 1; d < s_items.Count; d++)
                {
                    int j = pass == 0 ? i - d : i + d;
                    if (j < 0 || j >= s_items.Count || s_items[j].Kind != "Texture") continue;
                    Rect t = s_items[j].Rect;
                    if (Mathf.Abs(t.x - r.x) <= 2 && Mathf.Abs(t.y - r.y) <= 2 && Mathf.Abs(t.xMax - r.xMax) <= 2 && Mathf.Abs(t.yMax - r.yMax) <= 2)
                        return s_items[j].Texture;
                }
            for (int j = i - 1; j >= 0; j--)
            {
                Rect t = s_items[j].Rect;
                if (s_items[j].Kind == "Texture" && t.Contains(r.center) && t.width * t.height <= 4f * r.width * r.height)
                    return s_items[j].Texture;
            }
            return "";
        }

        public static List<string> StandInDescribe()
        {
            List<string> lines = new List<string>();
            foreach (StandInItem it in s_last)
            {
                string s = string.Format(CultureInfo.InvariantCulture, "{0,-12} [{1},{2},{3},{4}]", it.Kind,
                    Mathf.RoundToInt(it.Rect.x), Mathf.RoundToInt(it.Rect.y), Mathf.RoundToInt(it.Rect.width), Mathf.RoundToInt(it.Rect.height));
                if (it.Text != "") s += " \"" + it.Text.Replace("\n", "\\n") + "\"";
                if (it.Texture != "") s += " " + it.Texture;
                if (it.Color.a < 1f) s += string.Format(CultureInfo.InvariantCulture, " a={0:0.00}", it.Color.a);
                lines.Add(s);
            }
            return lines;
        }

        static bool NameMatches(string name, string wanted)
        {
            if (string.IsNullOrEmpty(name)) return false;
            if (string.Equals(name, wanted, StringComparison.OrdinalIgnoreCase)) return true;
            int slash = name.LastIndexOf('/');
            return slash >= 0 && string.Equals(name.Substring(slash + 1), wanted, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The centre (top-left origin) of the last frame's first button whose text or texture name matches.</summary>
        public static Vector2? StandInFindButton(string textOrTextureName)
        {
            foreach (StandInItem it in s_last)
                if ((it.Kind == "Button" || it.Kind == "RepeatButton")
                    && (it.Text == textOrTextureName || NameMatches(it.Texture, textOrTextureName)))
                    return it.Rect.center;
            return null;
        }

        // ---- coordinates ----
        static Vector2 Offset { get { return s_clips.Count == 0 ? Vector2.zero : s_clips[s_clips.Count - 1].offset; } }
        static Rect ClipRect
        {
            get { return s_clips.Count == 0 ? new Rect(-1e6f, -1e6f, 2e6f, 2e6f) : s_clips[s_clips.Count - 1].rect; }
        }
        internal static Vector2 Unclip(Vector2 p) { return p + Offset; }

        static Rect Abs(Rect r) { Vector2 o = Offset; return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }

        static Rect Intersect(Rect a, Rect b)
        {
            float x0 = Mathf.Max(a.xMin, b.xMin), y0 = Mathf.Max(a.yMin, b.yMin);
            float x1 = Mathf.Min(a.xMax, b.xMax), y1 = Mathf.Min(a.yMax, b.yMax);
            return new Rect(x0, y0, Mathf.Max(0f, x1 - x0), Mathf.Max(0f, y1 - y0));
        }

        static Rect ToScreen(Rect a)
        {
            Vector3 p0 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMin, a.yMin, 0)), p1 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMax, a.yMin, 0));
            Vector3 p2 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMin, a.yMax, 0)), p3 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMax, a.yMax, 0));
            float x0 = Mathf.Min(Mathf.Min(p0.x, p1.x), Mathf.Min(p2.x, p3.x)), x1 = Mathf.Max(Mathf.Max(p0.x, p1.x), Mathf.Max(p2.x, p3.x));
            float y0 = Mathf.Min(Mathf.Min(p0.y, p1.y), Mathf.Min(p2.y, p3.y)), y1 = Mathf.Max(Mathf.Max(p0.y, p1.y), Mathf.Max(p2.y, p3.y));
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        // A screen point (top-left origin) taken back through GUI.matrix into unclipped GUI coordinates.
        static bool Hits(Rect local, Vector2 screen)
        {
            Matrix4x4 inv = s_matrix == Matrix4x4.identity ? s_matrix : s_matrix.inverse;
            Vector3 g = inv.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0));
            Vector2 p = new Vector2(g.x, g.y);
            return Abs(local).Contains(p) && ClipRect.Contains(p);
        }

        static string NameOf(Texture t) { return t == null ? "" : t.name ?? ""; }
        static string Background(GUIStyle s) { return s == null ? "" : NameOf(s.normal.background); }

        static StandInItem Record(string kind, Rect local, string text, string texture)
        {
            Rect a = Abs(local);
            if (s_clips.Count > 0)
            {
                a = Intersect(a, ClipRect);
                if (a.width <= 0f || a.height <= 0f) return null;
            }
            StandInItem it = new StandInItem { Kind = kind, Rect = ToScreen(a), Text = text ?? "", Texture = texture ?? "", Color = color, Depth = depth };
            s_items.Add(it);
            return it;
        }

        // The first touch, if it began (and, when held, still lies) in the control and no earlier control this frame took it.
        static bool Press(Rect position, out TouchPhase phase, out Vector2 now, bool held = true)
        {
            Vector2 start;
            bool touch = Input.StandInGuiTouch(out now, out start, out phase);
            if (s_touchTaken || !touch || phase == TouchPhase.Canceled) return false;
            if (!Hits(position, start) || held && !Hits(position, now)) return false;
            s_touchTaken = true;
            return true;
        }

        // ---- drawing ----
        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored, and the recorded rect is always the
        /// full position. Unity draws a smaller letterboxed rect for ScaleToFit.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            if (image == null) return;
            Record("Texture", position, "", NameOf(image));
        }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTextureWithTexCoords(position, image, texCoords, true); }
        /// <summary>
        /// texCoords is ignored, so the item is recorded as if the whole texture were drawn.
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
        {
            if (image == null) return;
            Record("Texture", position, "", NameOf(image));
        }

        public static void Label(Rect position, string text, GUIStyle style) { Label(position, new GUIContent(text), style); }
        /// <summary>
        /// The style is never used here: its font, alignment, offset and colours change neither the
        /// recorded rect nor the text.
        /// </summary>
        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            content = content ?? GUIContent.none;
            if (!string.IsNullOrEmpty(content.text) || content.image != null) Record("Label", position, content.text, NameOf(content.image));
        }

        public static void Box(Rect position, GUIContent content) { Box(position, content, skin.box); }
        public static void Box(Rect position, GUIContent content, GUIStyle style)
        {
            content = content ?? GUIContent.none;
            string tex = content.image != null ? NameOf(content.image) : Background(style);
            if (!string.IsNullOrEmpty(content.text) || tex != "") Record("Box", position, content.text, tex);
        }

        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            RecordButton("Button", position, content, style);
            TouchPhase phase; Vector2 now;
            return Press(position, out phase, out now) && phase == TouchPhase.Ended;
        }

        public static bool RepeatButton(Rect position, string text, GUIStyle style) { return RepeatButton(position, new GUIContent(text), style); }
        public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
        {
            RecordButton("RepeatButton", position, content, style);
            TouchPhase phase; Vector2 now;
            return Press(position, out phase, out now);
        }

        static void RecordButton(string kind, Rect position, GUIContent content, GUIStyle style)
        {
            content = content ?? GUIContent.none;
            string tex = content.image != null ? NameOf(content.image) : Background(style);
            Record(kind, position, content.text, tex);
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return HorizontalSlider(position, value, leftValue, rightValue, skin.horizontalSlider, skin.horizontalSliderThumb);
        }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            TouchPhase phase; Vector2 now;
            if (Press(position, out phase, out now, false))
            {
                Matrix4x4 inv = s_matrix.inverse;
                float x = inv.MultiplyPoint3x4(new Vector3(now.x, now.y, 0)).x - Abs(position).x;
                float tw = thumb != null && thumb.fixedWidth > 0f ? Mathf.Min(thumb.fixedWidth, position.width) : 0f;
                float span = position.width - tw;
                float t = span > 0f ? Mathf.Clamp01((x - tw * 0.5f) / span) : 0f;
                float v = leftValue + (rightValue - leftValue) * t;
                if (v != value) changed = true;
                value = v;
            }
            float lo = Mathf.Min(leftValue, rightValue), hi = Mathf.Max(leftValue, rightValue);
            value = Mathf.Clamp(value, lo, hi);
            Record("Slider", position, value.ToString("0.##", CultureInfo.InvariantCulture), Background(slider));
            return value;
        }

        // ---- groups and scroll views ----
        public static void BeginGroup(Rect position) { BeginGroup(position, GUIContent.none, GUIStyle.none); }
        public static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
        {
            content = content ?? GUIContent.none;
            if (content.text != "" || content.image != null || Background(style) != "")
                Record("Box", position, content.text, content.image != null ? NameOf(content.image) : Background(style));
            Push(position, Vector2.zero, false);
        }
        public static void EndGroup() { Pop(); }

        // Groups move their contents but don't clip them: the group rects of the screens are sized from their art,
        // which the stand-in's blank placeholders don't have. Scroll views clip.
        static void Push(Rect position, Vector2 scroll, bool clips)
        {
            Rect a = Abs(position);
            Rect clip = !clips ? ClipRect : s_clips.Count == 0 ? a : Intersect(a, ClipRect);
            s_clips.Add(new Clip { rect = clip, offset = new Vector2(a.x, a.y) - scroll });
        }
        static void Pop() { if (s_clips.Count > 0) s_clips.RemoveAt(s_clips.Count - 1); }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
        {
            return BeginScrollView(position, scrollPosition, viewRect, false, false, horizontalScrollbar, verticalScrollbar);
        }
        /// <summary>
        /// No scrollbars are drawn or answer touches, and the alwaysShow flags are ignored. The
        /// position therefore only changes when the caller changes it. The clamp also uses the full
        /// position size, whereas Unity subtracts the space taken by visible scrollbars.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal,
            bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
        {
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0f, Mathf.Max(0f, viewRect.width - position.width));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0f, Mathf.Max(0f, viewRect.height - position.height));
            Push(position, scrollPosition + new Vector2(viewRect.x, viewRect.y), true);
            return scrollPosition;
        }
        public static void EndScrollView() { Pop(); }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector2 v = GUI.Unclip(pivotPoint);
            Matrix4x4 lhs = Matrix4x4.TRS(v, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-v, Quaternion.identity, Vector3.one);
            GUI.matrix = lhs * GUI.matrix;
        }
    }
}
