/*
 * The stand-in's own engine loop, not Unity's API: it does the engine's part for a host that runs
 * the GUI without Unity. Send passes one event to the OnGUI of every live MonoBehaviour as Unity
 * does, a Layout pass and then the event itself, and ends a pass quietly on ExitGUIException.
 * What the last Repaint pass drew is kept, so that a host can print the screen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>One control as a Repaint pass drew it; Background names its style's texture.</summary>
    public sealed class DrawnControl
    {
        public readonly string Kind, Text, Background;
        public readonly Rect Rect;
        public readonly bool Disabled;

        public DrawnControl(string kind, Rect rect, string text, bool disabled, string background)
        {
            Kind = kind;
            Rect = rect;
            Text = text;
            Disabled = disabled;
            Background = background;
        }
    }

    public static class StandInEngine
    {
        private static Vector2 mouse;

        public static IReadOnlyList<DrawnControl> LastRepaint { get; private set; } = new List<DrawnControl>();

        /// <summary>
        /// Mouse events move the mouse; every other event happens where the mouse is.
        /// </summary>
        public static void Send(Event e)
        {
            if (e.type == EventType.MouseDown || e.type == EventType.MouseUp || e.type == EventType.MouseDrag) mouse = e.mousePosition;
            else e.mousePosition = mouse;
            if (e.type == EventType.Repaint) Layout.drawing = new List<DrawnControl>();

            var firstControlId = 0;
            foreach (var behaviour in Object.Scene.ToArray())
            {
                firstControlId += 1 << 16;
                var onGui = behaviour.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (onGui == null || behaviour == null) continue;
                var call = (Action) Delegate.CreateDelegate(typeof(Action), behaviour, onGui);
                Pass(call, new Event {type = EventType.Layout, mousePosition = mouse}, firstControlId);
                Pass(call, e, firstControlId);
            }

            if (e.type == EventType.Repaint) LastRepaint = Layout.drawing;
        }

        private static void Pass(Action onGui, Event e, int firstControlId)
        {
            Event.current = e;
            Layout.BeginPass(firstControlId);
            try
            {
                onGui();
            }
            catch (ExitGUIException)
            {
            }
        }

        /// <summary>Empties the scene and forgets the GUI's state, as a new run of the game starts.</summary>
        public static void Reset()
        {
            foreach (var component in Object.Scene.ToArray()) Object.Destroy(component);
            GUIUtility.hotControl = 0;
            GUIUtility.keyboardControl = 0;
            Layout.pendingFocus = null;
            LastRepaint = new List<DrawnControl>();
            mouse = new Vector2(0, 0);
        }
    }
}
