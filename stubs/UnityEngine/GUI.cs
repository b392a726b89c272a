/*
 * Stand-in for Unity's immediate-mode GUI: GUI, GUILayout, GUILayoutUtility and GUIUtility, with
 * only the members that src/ and the other stand-ins call. Layout is one pass: each control takes
 * its rect at once from its group's cursor, its options and its style's size, so the same controls
 * get the same rects on every pass. All rects and mouse positions are in screen coordinates.
 * Buttons and toggles take the hot control on a MouseDown inside them and answer on the MouseUp
 * over them; a text field takes keyboard focus when clicked or focused by name (a single-line one
 * then has all its text selected, so typing replaces it) and edits on KeyDown. Nothing reacts
 * while GUI.enabled is false. On a Repaint pass each control is recorded for the host to print.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ExitGUIException : Exception
    {
    }

    public static class GUIUtility
    {
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }

        public static void ExitGUI()
        {
            throw new ExitGUIException();
        }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() => Layout.lastRect;
    }

    public static class GUI
    {
        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Layout.ClickControl(position, new GUIContent(text), style, "button");
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            var tint = color.Equals(Color.white) ? "" : " " + color;
            Layout.Draw("texture", position, image.name + tint, null);
        }

        public static void SetNextControlName(string name)
        {
            Layout.nextControlName = name;
        }

        public static void FocusControl(string name)
        {
            if (Layout.named.TryGetValue(name, out var id)) Layout.Focus(id, true);
            else Layout.pendingFocus = name;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption(GUILayoutOption.Kind.Width, width);
        public static GUILayoutOption Height(float height) => new GUILayoutOption(GUILayoutOption.Kind.Height, height);
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption(GUILayoutOption.Kind.ExpandWidth, expand ? 1 : 0);
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption(GUILayoutOption.Kind.ExpandHeight, expand ? 1 : 0);

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(new GUIContent(text), style, options);

        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            Layout.Draw("label", Layout.Place(content, style, options), content.Shown, style.normal);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(new GUIContent(text), style, options);

        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) => Button(new GUIContent(image), style, options);

        private static bool Button(GUIContent content, GUIStyle style, GUILayoutOption[] options)
        {
            return Layout.ClickControl(Layout.Place(content, style, options), content, style, "button");
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => Toggle(value, text, new GUIStyle("toggle"), options);

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            var content = new GUIContent(text);
            var clicked = Layout.ClickControl(Layout.Place(content, style, options), content, style, value ? "toggle-on" : "toggle", value);
            return clicked ? !value : value;
        }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => Layout.TextControl(text, style, options, false);

        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) => Layout.TextControl(text, style, options, true);

        public static void Space(float pixels) => Layout.Top.Next(pixels, pixels, true);

        /// <summary>One-pass layout cannot know the space left, so it takes none.</summary>
        public static void FlexibleSpace()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options) => Layout.Begin(true, options);
        public static void EndHorizontal() => Layout.End();
        public static void BeginVertical(params GUILayoutOption[] options) => Layout.Begin(false, options);
        public static void EndVertical() => Layout.End();

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            return BeginScrollView(scrollPosition, alwaysShowHorizontal, alwaysShowVertical, GUIStyle.none, GUIStyle.none, GUIStyle.none, options);
        }

        /// <summary>
        /// Its content is shifted by the position and it is as tall as its content, at most down to
        /// the bottom of what holds it. There are no scroll bars, so the position stays as given.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical,
            GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options)
        {
            Layout.Begin(false, options, scrollPosition);
            return scrollPosition;
        }

        public static void EndScrollView() => Layout.End();

        public static void BeginArea(Rect screenRect) => Layout.BeginArea(screenRect);

        public static void BeginArea(Rect screenRect, GUIStyle style)
        {
            Layout.Draw("box", screenRect, "", style.normal);
            Layout.BeginArea(screenRect);
        }

        public static void EndArea() => Layout.areas.Pop();
    }

    /// <summary>A horizontal or vertical run of controls, placed one after another.</summary>
    internal sealed class LayoutGroup
    {
        internal bool horizontal, fixedWidth, scroll;
        internal float x, y, width;
        internal float? height;
        internal float bottom = float.MaxValue;
        internal float originX, originY;
        internal float cursor, extent;

        internal float AvailableWidth => Math.Max(0, horizontal ? originX + width - cursor : width);

        internal Rect Next(float w, float h, bool space = false)
        {
            var rect = horizontal ? new Rect(cursor, originY, w, h) : new Rect(originX, cursor, w, h);
            if (horizontal)
            {
                cursor += w;
                if (!space) extent = Math.Max(extent, h);
            }
            else
            {
                cursor += h;
                if (!space) extent = Math.Max(extent, w);
            }

            return rect;
        }
    }

    /// <summary>The stand-in's own layout and control state; not Unity's API.</summary>
    internal static class Layout
    {
        internal static readonly Stack<Stack<LayoutGroup>> areas = new Stack<Stack<LayoutGroup>>();
        internal static Rect lastRect;
        internal static int controlId;
        internal static string nextControlName, pendingFocus;
        internal static readonly Dictionary<string, int> named = new Dictionary<string, int>();
        internal static bool selectAll;
        internal static List<DrawnControl> drawing = new List<DrawnControl>();

        internal static LayoutGroup Top => areas.Peek().Peek();

        /// <summary>
        /// Starts an OnGUI call: one area as big as the screen, and no control drawn yet. Each
        /// behaviour numbers its controls from its own first id, so two never share a hot control.
        /// </summary>
        internal static void BeginPass(int firstControlId)
        {
            areas.Clear();
            controlId = firstControlId;
            named.Clear();
            nextControlName = null;
            GUI.enabled = true;
            GUI.color = Color.white;
            BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        }

        internal static void BeginArea(Rect rect)
        {
            var stack = new Stack<LayoutGroup>();
            stack.Push(new LayoutGroup {x = rect.x, y = rect.y, originX = rect.x, originY = rect.y, cursor = rect.y, width = rect.width, height = rect.height, bottom = rect.yMax, fixedWidth = true});
            areas.Push(stack);
        }

        private static float? Option(GUILayoutOption[] options, GUILayoutOption.Kind kind)
        {
            var option = options?.LastOrDefault(o => o.kind == kind);
            return option?.value;
        }

        internal static Rect Place(GUIContent content, GUIStyle style, GUILayoutOption[] options, float minWidth = 0)
        {
            var group = Top;
            var size = style.CalcSize(content);
            // Unlike Unity's layout, no style margin is added between controls: each rect starts
            // where the previous one ended, so in a vertical group a 20-pixel-tall label at cursor
            // 100 is followed by a control at 120.
            var width = Option(options, GUILayoutOption.Kind.Width) ?? (style.fixedWidth > 0 ? style.fixedWidth : (float?) null);
            var height = Option(options, GUILayoutOption.Kind.Height) ?? (style.fixedHeight > 0 ? style.fixedHeight : (float?) null);
            var stretchWidth = !group.horizontal && Option(options, GUILayoutOption.Kind.ExpandWidth) != 0;
            // ExpandHeight(true) stretches the control down to its group's bottom and is ignored
            // where no bottom is known, whereas Unity shares the leftover height among all
            // expanding controls; with a bottom of 500, a vertical cursor of 100 and a content
            // height of 20, the control gets 400 pixels.
            var stretchHeight = Option(options, GUILayoutOption.Kind.ExpandHeight) == 1 && group.bottom < float.MaxValue;
            var rect = group.Next(width ?? (stretchWidth ? group.width : Math.Max(size.x, minWidth)),
                height ?? (stretchHeight ? Math.Max(size.y, group.bottom - (group.horizontal ? group.y : group.cursor)) : size.y));
            return lastRect = rect;
        }

        internal static void Begin(bool horizontal, GUILayoutOption[] options, Vector2? scrollPosition = null)
        {
            var parent = Top;
            var width = Option(options, GUILayoutOption.Kind.Width);
            var height = Option(options, GUILayoutOption.Kind.Height);
            var x = parent.horizontal ? parent.cursor : parent.originX;
            var y = parent.horizontal ? parent.originY : parent.cursor;
            // Scroll content is only shifted, never clipped: unlike in Unity, controls moved
            // outside the view still get rects, are recorded on Repaint and answer clicks there.
            var offset = scrollPosition ?? new Vector2(0, 0);
            var group = new LayoutGroup
            {
                horizontal = horizontal, x = x, y = y, width = width ?? parent.AvailableWidth, height = height,
                fixedWidth = width != null || scrollPosition != null, scroll = scrollPosition != null,
                bottom = height.HasValue ? y + height.Value : parent.bottom,
                originX = x - offset.x, originY = y - offset.y,
            };
            group.cursor = horizontal ? group.originX : group.originY;
            areas.Peek().Push(group);
        }

        internal static void End()
        {
            var group = areas.Peek().Pop();
            var parent = Top;
            var contentWidth = group.horizontal ? group.cursor - group.originX : group.extent;
            var contentHeight = group.horizontal ? group.extent : group.cursor - group.originY;
            var width = group.fixedWidth || !parent.horizontal ? group.width : contentWidth;
            var height = group.height ?? (group.scroll ? Math.Min(contentHeight, Math.Max(0, parent.bottom - group.y)) : contentHeight);
            lastRect = parent.Next(width, height);
        }

        private static int NextId()
        {
            var id = ++controlId;
            if (nextControlName != null)
            {
                named[nextControlName] = id;
                if (pendingFocus == nextControlName)
                {
                    pendingFocus = null;
                    Focus(id, true);
                }
                nextControlName = null;
            }
            return id;
        }

        internal static void Focus(int id, bool selectText)
        {
            GUIUtility.keyboardControl = id;
            selectAll = selectText;
        }

        internal static bool ClickControl(Rect rect, GUIContent content, GUIStyle style, string kind, bool on = false)
        {
            var id = NextId();
            var e = Event.current;
            switch (e.type)
            {
                case EventType.MouseDown when GUI.enabled && rect.Contains(e.mousePosition):
                    GUIUtility.hotControl = id;
                    e.Use();
                    break;
                case EventType.MouseUp when GUIUtility.hotControl == id:
                    GUIUtility.hotControl = 0;
                    e.Use();
                    return rect.Contains(e.mousePosition);
                case EventType.Repaint:
                    Draw(kind, rect, content.Shown, on ? style.onNormal : style.normal);
                    break;
            }
            return false;
        }

        internal static string TextControl(string text, GUIStyle style, GUILayoutOption[] options, bool multiline)
        {
            text = text ?? "";
            var rect = Place(new GUIContent(text), style, options, 50);
            var id = NextId();
            var e = Event.current;
            switch (e.type)
            {
                case EventType.MouseDown when GUI.enabled && rect.Contains(e.mousePosition):
                    Focus(id, !multiline);
                    e.Use();
                    break;
                case EventType.KeyDown when GUI.enabled && GUIUtility.keyboardControl == id:
                    // Unlike Unity's text editor there is no caret or selection range: typed
                    // characters are appended to the end, Backspace removes the last character,
                    // and keys that bring no character do nothing, so the cursor can't be moved.
                    // With all text selected, typing 'a' over "abc" gives "a".
                    if (selectAll && (e.keyCode == KeyCode.Backspace || e.character != 0)) text = "";
                    if (e.keyCode == KeyCode.Backspace && text.Length > 0) text = text.Substring(0, text.Length - 1);
                    else if (e.character != 0 && (multiline || e.character != '\n')) text += e.character;
                    else if (e.keyCode != KeyCode.Backspace) break;
                    selectAll = false;
                    e.Use();
                    break;
                case EventType.Repaint:
                    Draw(multiline ? "textarea" : "textfield", rect, text, GUIUtility.keyboardControl == id ? style.focused : style.normal);
                    break;
            }
            return text;
        }

        internal static void Draw(string kind, Rect rect, string text, GUIStyleState state)
        {
            if (Event.current.type != EventType.Repaint) return;
            drawing.Add(new DrawnControl(kind, rect, text, !GUI.enabled, state?.background?.name));
        }
    }
}
