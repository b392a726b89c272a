/*
 * The runtime database editor, a component placed in a scene: its OnGUI draws a toolbar with a
 * button per meta of the repository (and Export/Import when the spreadsheet add-on is present),
 * the entities table of the picked meta, the screens pushed over it (a nested table) and the
 * popups opened by the cell editors. Only the top popup takes input, and nothing does while
 * Disabled is set (a file dialog is open).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGRuntimeDatabaseEditor : MonoBehaviour
    {
        public BGGUICustomization guiCustomization = new BGGUICustomization();

        /// <summary>
        /// True while an outside dialog owns the input; the editor is drawn disabled meanwhile.
        /// </summary>
        public static bool Disabled;

        /// <summary>
        /// The editor whose OnGUI runs; the static members below act on it.
        /// </summary>
        private static BGRuntimeDatabaseEditor current;

        private readonly List<PopupWindow> popups = new List<PopupWindow>();
        private readonly List<Action> screens = new List<Action>();
        private BGRuntimeEntitiesTable table;

        private void OnGUI()
        {
            current = this;
            if (table == null) table = new BGRuntimeEntitiesTable(new BGRuntimeEntitiesTableContext {guiCustomization = guiCustomization});

            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
            using (BGUsingRuntime.DisableGUI(Disabled || popups.Count > 0))
            {
                if (screens.Count > 0) screens[screens.Count - 1]();
                else
                {
                    BGRuntimeUtility.Horizontal(() =>
                    {
                        BGRepo.I.ForEachMeta(meta =>
                        {
                            if (GUILayout.Button(meta.Name, guiCustomization.GetToolbarStyle(BGRuntimeStyle.Button))) table.Current = meta;
                        });
                        GUILayout.FlexibleSpace();
                        if (!IntegrationExcelImportExport.Enabled) return;
                        if (GUILayout.Button("Export", guiCustomization.GetToolbarStyle(BGRuntimeStyle.Button))) IntegrationExcelImportExport.Export();
                        if (GUILayout.Button("Import", guiCustomization.GetToolbarStyle(BGRuntimeStyle.Button))) IntegrationExcelImportExport.Import();
                    });
                    if (table.Current != null) table.Gui();
                }
            }
            GUILayout.EndArea();

            foreach (var popup in popups.ToArray())
            {
                using (BGUsingRuntime.DisableGUI(Disabled || popup != popups[popups.Count - 1])) popup.Gui();
            }
        }

        /// <summary>
        /// Opens a modal window over the editor. gui runs on each pass and closes the window by
        /// returning true. With a commit action the window has OK, which calls it and closes, and
        /// Cancel; without one, Close.
        /// </summary>
        public static void Popup(int width, int height, string title, Func<bool> gui, Action commit = null)
        {
            current.popups.Add(new PopupWindow {width = width, height = height, title = title, gui = gui, commit = commit, owner = current});
        }

        /// <summary>
        /// Shows gui instead of the main screen until Pop.
        /// </summary>
        public static void Push(Action gui)
        {
            current.screens.Add(gui);
        }

        public static void Pop()
        {
            if (current.screens.Count > 0) current.screens.RemoveAt(current.screens.Count - 1);
        }

        private class PopupWindow
        {
            public int width, height;
            public string title;
            public Func<bool> gui;
            public Action commit;
            public BGRuntimeDatabaseEditor owner;

            public void Gui()
            {
                var customization = owner.guiCustomization;
                var rect = new Rect((Screen.width - width) / 2f, (Screen.height - height - 50) / 2f, width, height + 50);
                GUILayout.BeginArea(rect, BGRuntimeStyle.Box);
                GUILayout.Label(title, customization.GetPopupStyle(BGRuntimeStyle.WindowTitle));
                GUILayout.BeginVertical(GUILayout.Height(height));
                var close = gui();
                GUILayout.EndVertical();
                BGRuntimeUtility.Horizontal(() =>
                {
                    var buttonStyle = customization.GetPopupStyle(BGRuntimeStyle.Button);
                    if (commit == null)
                    {
                        if (GUILayout.Button("Close", buttonStyle)) close = true;
                        return;
                    }
                    if (GUILayout.Button("OK", buttonStyle))
                    {
                        commit();
                        close = true;
                    }
                    if (GUILayout.Button("Cancel", buttonStyle)) close = true;
                });
                GUILayout.EndArea();
                if (close) owner.popups.Remove(this);
            }
        }
    }
}
