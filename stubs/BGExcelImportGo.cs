/*
 * Plain stand-in for the spreadsheet add-on's scene component, which IntegrationExcelImportExport
 * finds by name. The real add-on writes the database to a workbook and reads it back; this one only
 * logs what was asked of it.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGExcelImportGo : MonoBehaviour
    {
        public void Export()
        {
            Debug.Log("BGExcelImportGo stand-in: Export was asked");
        }

        public void Import()
        {
            Debug.Log("BGExcelImportGo stand-in: Import was asked");
        }
    }
}
