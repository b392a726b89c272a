/*
 * Small IMGUI and reflection helpers shared by the runtime editor.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public static class BGRuntimeUtility
    {
        public static GUIStyle PopupButtonStyle => BGRuntimeStyle.Button;

        public static bool EventIsRepaint => Event.current.type == EventType.Repaint;

        public static T GetAttribute<T>(Type type) where T : Attribute => (T) Attribute.GetCustomAttribute(type, typeof(T));

        public static void Horizontal(Action gui)
        {
            GUILayout.BeginHorizontal();
            gui();
            GUILayout.EndHorizontal();
        }

        public static GUILayoutOption[] GetOptions(float width, float height) => new[] {GUILayout.Width(width), GUILayout.Height(height)};

        /// <summary>
        /// Draws the cursor texture centred on the mouse, 16 pixels square.
        /// </summary>
        public static void DrawResizeCursor(Vector2 position, Texture texture)
        {
            if (EventIsRepaint) GUI.DrawTexture(new Rect(position.x - 8, position.y - 8, 16, 16), texture);
        }

        /// <summary>
        /// Lets go of the control that took the mouse, so the next click starts afresh.
        /// </summary>
        public static void ResetHotControl()
        {
            GUIUtility.hotControl = 0;
        }
    }
}
