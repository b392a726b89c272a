/*
 * Small working replacement for the file browser add-on that IntegrationSimpleFileBrowser looks up
 * by name. ShowLoadDialog and ShowSaveDialog place a FileBrowser in the scene, which draws a dialog
 * with the IMGUI stand-in: a path box that starts at initialPath and initialFilename, the entries
 * of that folder, none while it does not exist (a folder opens, a file fills the path box), the
 * given load or save button, which calls onSuccess with the path, and Cancel, which calls onCancel.
 * Either closes the dialog.
 */
using System.IO;
using UnityEngine;

namespace SimpleFileBrowser
{
    public class FileBrowser : MonoBehaviour
    {
        public delegate void OnSuccess(string[] paths);

        public delegate void OnCancel();

        public enum PickMode
        {
            Files = 0,
            Folders = 1,
            FilesAndFolders = 2
        }

        private static readonly GUIStyle Style = new GUIStyle("button");
        private OnSuccess onSuccess;
        private OnCancel onCancel;
        private string folder, path, buttonText;

        public static bool ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection = false,
            string initialPath = null, string initialFilename = null, string loadButtonText = "Load", string selectButtonText = "Select")
        {
            return Show(onSuccess, onCancel, initialPath, initialFilename, loadButtonText);
        }

        public static bool ShowSaveDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection = false,
            string initialPath = null, string initialFilename = null, string saveButtonText = "Save", string selectButtonText = "Select")
        {
            return Show(onSuccess, onCancel, initialPath, initialFilename, saveButtonText);
        }

        private static bool Show(OnSuccess onSuccess, OnCancel onCancel, string initialPath, string initialFilename, string buttonText)
        {
            var dialog = new GameObject("FileBrowser").AddComponent<FileBrowser>();
            dialog.onSuccess = onSuccess;
            dialog.onCancel = onCancel;
            dialog.buttonText = buttonText;
            dialog.folder = initialPath ?? Directory.GetCurrentDirectory();
            dialog.path = Path.Combine(dialog.folder, initialFilename ?? "");
            return true;
        }

        private void OnGUI()
        {
            GUILayout.BeginArea(new Rect(Screen.width / 2 - 300, 100, 600, 600), Style);
            path = GUILayout.TextField(path, Style);
            var entries = Directory.Exists(folder) ? Directory.GetFileSystemEntries(folder) : new string[0];
            System.Array.Sort(entries);
            foreach (var entry in entries)
            {
                if (!GUILayout.Button(Path.GetFileName(entry), Style)) continue;
                if (Directory.Exists(entry)) folder = entry;
                path = entry;
                GUIUtility.ExitGUI();
            }

            GUILayout.BeginHorizontal();
            if (GUILayout.Button(buttonText, Style)) Close(() => onSuccess(new[] {path}));
            if (GUILayout.Button("Cancel", Style)) Close(() => onCancel());
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
        }

        private void Close(System.Action callback)
        {
            Destroy(gameObject);
            callback();
            GUIUtility.ExitGUI();
        }
    }
}
