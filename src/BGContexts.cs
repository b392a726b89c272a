/*
 * Data passed to cell renderers: BGRowContext carries the entity and the table context,
 * BGCellContext adds column layout data, and BGFieldCellContext adds the field and style lookups
 * through the table's GUI customization.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGCellContext : BGRowContext
    {
        //is this column a column with a field, not a special one (delete, index)
        public ColumnTypeEnum columnType;
        public float width;
        public bool last;
        public GUILayoutOption[] options;
        /// <summary>
        /// Built from the last laid-out rect, so it is valid only right after the cell's control is
        /// drawn. Example: a last rect at x 100 with width 300 and a cell width of 80 gives x 320.
        /// </summary>
        public Rect CellRect
        {
            get
            {
                var rect = GUILayoutUtility.GetLastRect();
                return new Rect(rect) {x = rect.xMax - width, width = width};
            }
        }
        /// <summary>
        /// A one-slot array so that managers and the custom pre/post processors can replace the
        /// style used for a cell.
        /// </summary>
        public GUIStyle[] styles = new GUIStyle[1];
        
        public enum ColumnTypeEnum
        {
            Index, Delete, Field
        }
        
    }

    public class BGFieldCellContext : BGCellContext
    {
        public BGField field;

        public BGFieldCellContext()
        {
            columnType = ColumnTypeEnum.Field;
        }

        /// <summary>
        /// Uses the LB variants for every column except the last. These properties need context and
        /// its guiCustomization to be set.
        /// </summary>
        public GUIStyle DefaultCellStyle => context.guiCustomization.GetCellStyle(last ? BGRuntimeStyle.Cell : BGRuntimeStyle.CellLB); 
        public GUIStyle DefaultButtonCellStyle => context.guiCustomization.GetCellStyle(last ? BGRuntimeStyle.CellButton : BGRuntimeStyle.CellButtonLB); 
        
        public GUIStyle DefaultPopupControlStyle => context.guiCustomization.GetPopupStyle(BGRuntimeStyle.Editor_textField);
        public GUIStyle DefaultPopupLabelStyle => context.guiCustomization.GetPopupStyle(BGRuntimeStyle.Editor_label);
        public GUIStyle DefaultPopupButtonStyle => context.guiCustomization.GetPopupStyle(BGRuntimeStyle.Button);

        public GUIStyle GetPopupStyle(GUIStyle style) => context.guiCustomization.GetPopupStyle(style);

    }

    public class BGRowContext
    {
        public BGEntity entity;
        public BGRuntimeEntitiesTableContext context;
    }
}
