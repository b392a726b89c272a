/*
 * Finds an optional spreadsheet import/export component by type name and calls its public Export
 * and Import methods through reflection. The lookup runs once, on the first read of Enabled, and
 * caches the first scene object of that type and both methods.
 */
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// ReSharper disable once CheckNamespace
namespace BansheeGz.BGDatabase
{
    public static class IntegrationExcelImportExport
    {
        private static bool inited;
        private static Type excelManagerType;
        private static MethodInfo exportMethod;
        private static MethodInfo importMethod;
        private static Object managerInstance;

        public static bool Inited
        {
            // Setting it to false makes the next Enabled read repeat the lookup.
            set => inited = value;
        }

        private static void Init()
        {
            if (inited) return;
            // Set before the lookup, so a failed search is not retried until Inited is reset.
            inited = true;
            excelManagerType = BGUtil.GetType("BansheeGz.BGDatabase.BGExcelImportGo");
            if (excelManagerType != null)
            {
                managerInstance = Object.FindObjectOfType(excelManagerType);
                if (managerInstance != null)
                {
                    exportMethod = excelManagerType.GetMethod("Export", BindingFlags.Instance | BindingFlags.Public);
                    importMethod = excelManagerType.GetMethod("Import", BindingFlags.Instance | BindingFlags.Public);
                }
            }
        }

        public static bool Enabled
        {
            get
            {
                Init();
                // True only when the scene object and both methods were found.
                return managerInstance != null && exportMethod != null && importMethod != null;
            }
        }

        public static void Export()
        {
            // Meant to be called only after Enabled returned true; otherwise the cached method is
            // null.
            exportMethod.Invoke(managerInstance, null);
        }

        public static void Import()
        {
            importMethod.Invoke(managerInstance, null);
        }
    }
}
