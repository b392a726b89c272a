/*
 * Connects to an optional file browser library through reflection and draws buttons that open its
 * load and save dialogs. Init runs once, on the first read of Enabled. It resolves the browser
 * type, its nested callback and pick-mode types, and the 8-parameter ShowLoadDialog and
 * ShowSaveDialog overloads. Clicking a button disables the runtime database editor and opens the
 * dialog. The static OnSuccess or OnCancel callback then re-enables the editor, and a chosen path
 * goes to BGRuntimeEntityToolSaveLoadA.Path, which also seeds the dialog's starting folder and
 * file name.
 */
using System;
using System.Reflection;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace BansheeGz.BGDatabase
{
    public static class IntegrationSimpleFileBrowser
    {
        private static bool inited;
        private static Type browserType;
        private static MethodInfo loadMethod;
        private static MethodInfo saveMethod;
        private static Type onSuccessType;
        private static Type onCancelType;
        private static Type pickModeType;

        private static void Init()
        {
            if (inited) return;
            // Set before the lookup, so a failing lookup is not retried. Any exception leaves the
            // methods null and Enabled false.
            inited = true;

            try
            {
                browserType = BGUtil.GetType("SimpleFileBrowser.FileBrowser");
                if (browserType != null)
                {
                    onSuccessType = BGUtil.GetType("SimpleFileBrowser.FileBrowser+OnSuccess");
                    onCancelType = BGUtil.GetType("SimpleFileBrowser.FileBrowser+OnCancel");
                    pickModeType = BGUtil.GetType("SimpleFileBrowser.FileBrowser+PickMode");
                    // All three nested types are needed because they are the first three parameter
                    // types of both signatures searched.
                    if (onSuccessType != null && onCancelType != null && pickModeType != null)
                    {
                        //ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection = false, string initialPath = null, string initialFilename = null, string loadButtonText = null, string selectButtonText = null)
                        loadMethod = browserType.GetMethod("ShowLoadDialog", BindingFlags.Static | BindingFlags.Public, null,
                            new[] {onSuccessType, onCancelType, pickModeType, typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string)},
                            null);

                        //public static void ShowSaveDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection, string initialPath, string initialFilename, string saveButtonText, string selectButtonText)
                        saveMethod = browserType.GetMethod("ShowSaveDialog", BindingFlags.Static | BindingFlags.Public, null,
                            new[] {onSuccessType, onCancelType, pickModeType, typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string)},
                            null);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("Unable to initialize SimpleFileBrowser- GUI for selecting files is disabled");
                Debug.LogException(e);
            }
        }

        public static bool Enabled
        {
            get
            {
                Init();
                // Both dialogs must resolve; finding only one keeps the integration disabled.
                return loadMethod != null && saveMethod != null;
            }
        }

        public static void LoadDialog()
        {
            // Callers check Enabled first, since the method is null before Init runs or when the
            // lookup failed.
            if (loadMethod == null)
                throw new Exception("Can not use SimpleFileBrowser, cause load method is null!");

            //arguments: OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection = false, string initialPath = null, string initialFilename = null, string loadButtonText = null, string selectButtonText = null  
            if (GUILayout.Button("Choose a file",BGRuntimeUtility.PopupButtonStyle))
            {
                // The editor stays disabled until OnSuccess or OnCancel runs.
                BGRuntimeDatabaseEditor.Disabled = true;
                //arguments
                string initialPath = null, fileName = null;
                // When no path is stored, both stay null and nulls are passed to the dialog.
                InitPaths(ref initialPath, ref fileName);

                // CreateDelegate with only a MethodInfo works here because OnSuccess and OnCancel
                // are static. PickMode is the enum member whose underlying value is 0, and
                // multi-selection is off.
                var arguments = new object[]
                {
                    Delegate.CreateDelegate(onSuccessType, ((Action<string[]>) OnSuccess).Method),
                    Delegate.CreateDelegate(onCancelType, ((Action) OnCancel).Method),
                    Enum.ToObject(pickModeType, 0),
                    false,
                    initialPath,
                    fileName,
                    "Load",
                    "Select"
                };

                //Show dialog
                loadMethod.Invoke(null, arguments);
            }
        }

        public static void SaveDialog()
        {
            if (saveMethod == null)
                throw new Exception("Can not use SimpleFileBrowser, cause save method is null!");

            if (GUILayout.Button("Choose a file",BGRuntimeUtility.PopupButtonStyle))
            {
                BGRuntimeDatabaseEditor.Disabled = true;
                //arguments
                string initialPath = null, fileName = null;
                InitPaths(ref initialPath, ref fileName);

                // Same arguments as the load call except for the two button captions at the end.
                var arguments = new object[]
                {
                    Delegate.CreateDelegate(onSuccessType, ((Action<string[]>) OnSuccess).Method),
                    Delegate.CreateDelegate(onCancelType, ((Action) OnCancel).Method),
                    Enum.ToObject(pickModeType, 0),
                    false,
                    initialPath,
                    fileName,
                    "Save",
                    "Save"
                };

                //Show dialog
                saveMethod.Invoke(null, arguments);
            }
        }

        //Str[] = paths
        //void OnSuccess(string[] paths);

        private static void OnSuccess(string[] paths)
        {
            BGRuntimeDatabaseEditor.Disabled = false;
            // Only the first path is kept. A null or empty array leaves the stored path unchanged
            // but still re-enables the editor.
            if (paths != null && paths.Length > 0)
                BGRuntimeEntityToolSaveLoadA.Path = paths[0];
        }


        //void OnCancel();
        private static void OnCancel()
        {
            // Cancelling only re-enables the editor, and the stored path stays as it was.
            BGRuntimeDatabaseEditor.Disabled = false;
        }

        private static void InitPaths(ref string initialPath, ref string fileName)
        {
            var path = BGRuntimeEntityToolSaveLoadA.Path;
            if (string.IsNullOrEmpty(path)) return;
            try
            {
                // Splits a stored path such as saves/db.json into the full path of the saves
                // folder and the name db.json. Any exception is swallowed, and the outputs keep
                // whatever was set before the failure.
                initialPath = new System.IO.FileInfo(path).Directory.FullName;
                fileName = System.IO.Path.GetFileName(path);
            }
            catch
            {
                //nope
            }
        }
    }
}
