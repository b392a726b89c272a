/*
 * Stand-in for Unity's IMGUI styles, contents and events: GUIStyle with its states and CalcSize,
 * the built-in skin's styles by name, GUIContent, GUILayoutOption, Event and its enums. Only the
 * members that src/ and the other stand-ins call. Text is measured with a fixed character width.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }
    public enum TextAnchor { MiddleCenter, MiddleRight }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, TextOnly }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }

        internal GUIStyleState Copy() => new GUIStyleState {background = background, textColor = textColor};
    }

    public class GUIStyle
    {
        /// <summary>The font size that a style with fontSize 0 is measured with.</summary>
        internal const int DefaultFontSize = 12;

        private static readonly Dictionary<string, Func<GUIStyle>> BuiltIn = new Dictionary<string, Func<GUIStyle>>
        {
            ["label"] = () => new GUIStyle {padding = new RectOffset(2, 2, 1, 2), font = new Font()},
            ["button"] = () => new GUIStyle {padding = new RectOffset(6, 6, 3, 3)},
            ["toggle"] = () => new GUIStyle {padding = new RectOffset(18, 2, 2, 2)},
        };

        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset border { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset overflow { get; set; } = new RectOffset();
        public GUIStyleState normal { get; private set; } = new GUIStyleState();
        public GUIStyleState active { get; private set; } = new GUIStyleState();
        public GUIStyleState focused { get; private set; } = new GUIStyleState();
        public GUIStyleState hover { get; private set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; private set; } = new GUIStyleState();
        public GUIStyleState onActive { get; private set; } = new GUIStyleState();
        public GUIStyleState onFocused { get; private set; } = new GUIStyleState();
        public GUIStyleState onHover { get; private set; } = new GUIStyleState();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public bool richText { get; set; }
        public bool wordWrap { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }

        /// <summary>
        /// Each read builds a new style here, unlike Unity, whose none returns one shared instance.
        /// </summary>
        public static GUIStyle none => new GUIStyle();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            // The four offsets are shared with the copied style, not copied, so changing
            // copy.padding.left changes the original too; in Unity the copy's offsets are its own.
            padding = other.padding; border = other.border; margin = other.margin; overflow = other.overflow;
            normal = other.normal.Copy(); active = other.active.Copy(); focused = other.focused.Copy(); hover = other.hover.Copy();
            onNormal = other.onNormal.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy(); onHover = other.onHover.Copy();
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            clipping = other.clipping; imagePosition = other.imagePosition; richText = other.richText; wordWrap = other.wordWrap;
            fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
        }

        /// <summary>A copy of the built-in skin's style of that name.</summary>
        public GUIStyle(string styleName) : this(BuiltIn[styleName]())
        {
        }

        /// <summary>
        /// An image's own size, or the text's lines at a fixed character width (0.6 of the font size)
        /// and a line height of the font size plus 4, with the padding added; fixed sizes win.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            float width, height;
            if (content?.image != null)
            {
                width = content.image.width;
                height = content.image.height;
            }
            else
            {
                var size = fontSize > 0 ? fontSize : DefaultFontSize;
                var lines = (content?.text ?? "").Split('\n');
                // Every character counts alike, unlike Unity, which measures the font's glyphs.
                // "Hello" at fontSize 0 is 5 × Ceiling(7.2) = 40 wide and 16 high, so 44 by 19
                // with the label style's padding.
                width = lines.Max(line => line.Length) * (float) Math.Ceiling(size * 0.6);
                height = lines.Length * (size + 4);
            }

            return new Vector2(fixedWidth > 0 ? fixedWidth : width + padding.horizontal,
                fixedHeight > 0 ? fixedHeight : height + padding.vertical);
        }
    }

    public class GUIContent
    {
        public string text { get; set; }
        public string tooltip { get; set; }
        public Texture image { get; set; }

        public GUIContent()
        {
        }

        public GUIContent(string text, string tooltip = null)
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        /// <summary>What the stand-in prints for it: the text, or the image's name.</summary>
        internal string Shown => image != null ? image.name : text ?? "";
    }

    public sealed class GUILayoutOption
    {
        internal enum Kind { Width, Height, ExpandWidth, ExpandHeight }

        internal readonly Kind kind;
        internal readonly float value;

        internal GUILayoutOption(Kind kind, float value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    public enum EventType { MouseDown, MouseUp, MouseDrag, KeyDown, Repaint, Layout, Used }

    public enum KeyCode { None, Backspace, Return, Escape }

    public class Event
    {
        /// <summary>
        /// Outside any GUI pass this is a Layout event here, unlike Unity, where Event.current is
        /// null outside OnGUI.
        /// </summary>
        public static Event current { get; internal set; } = new Event {type = EventType.Layout};

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public char character { get; set; }
        public KeyCode keyCode { get; set; }

        public void Use()
        {
            type = EventType.Used;
        }
    }
}
