/*
 * A scroll view around a GUI callback that keeps its scroll position between passes. The content
 * is wrapped in a vertical group unless makeScrollViewVertical is false.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGRuntimeScrollView : BGRuntimeView
    {
        private readonly Action gui;
        private readonly bool alwaysShowHorizontal;
        private readonly bool alwaysShowVertical;
        private readonly bool makeScrollViewVertical;

        public Vector2 Position { get; private set; }

        public BGRuntimeScrollView(Action gui, bool alwaysShowHorizontal = false, bool alwaysShowVertical = false, bool makeScrollViewVertical = true)
        {
            this.gui = gui;
            this.alwaysShowHorizontal = alwaysShowHorizontal;
            this.alwaysShowVertical = alwaysShowVertical;
            this.makeScrollViewVertical = makeScrollViewVertical;
        }

        public override void Gui()
        {
            Position = GUILayout.BeginScrollView(Position, alwaysShowHorizontal, alwaysShowVertical);
            if (makeScrollViewVertical) GUILayout.BeginVertical();
            gui();
            if (makeScrollViewVertical) GUILayout.EndVertical();
            GUILayout.EndScrollView();
        }
    }
}
