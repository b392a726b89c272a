/*
 * Draws the "add item" row for list cells: one text box for string lists, and two, three or four
 * number boxes for Vector2, Vector3 and Vector4 lists. Each manager keeps the typed text in
 * instance fields, so it survives from one IMGUI pass to the next, and supplies only AddPanel to
 * the generic list base class. When Add is clicked, the cell's current list is read, or a new one
 * is made when the cell has none. One item is appended and the list is written back with SetValue.
 * If any number box fails to parse, the click does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldListString))]
    public class BGRuntimeFieldManagerListString : BGRuntimeFieldManagerListA<BGFieldListString>
    {
        /// <summary>
        /// Text typed for the next string item. It is not cleared after Add, so a second click
        /// appends the same text again.
        /// </summary>
        private string newValue;

        protected override void AddPanel(BGFieldListString field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeUtility.Horizontal(() =>
            {
                
                // The text field is drawn before the button on every pass, so each pass lays out
                // the same controls. The early return below leaves the lambda only after
                // everything has been drawn.
                newValue = GUILayout.TextField(newValue, context.DefaultPopupControlStyle);
	            if (!GUILayout.Button("Add", context.DefaultPopupButtonStyle)) return;

                // Writing the list back through SetValue is what stores a newly created list when
                // the cell held none. For an existing list the item goes at the end, e.g. ["a"]
                // plus "b" gives ["a","b"].
                var value = field.GetValue(entityIndex) as List<string> ?? new List<string>();
	            value.Add(newValue);
	            field.SetValue(entityIndex, value);
                
            });
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldListVector2))]
    public class BGRuntimeFieldManagerListVector2 : BGRuntimeFieldManagerListA<BGFieldListVector2>
    {
        /// <summary>
        /// Component texts for the next vector. Like the string buffer, they stay filled after Add.
        /// </summary>
        private string newX, newY;

        protected override void AddPanel(BGFieldListVector2 field, int entityIndex, BGFieldCellContext context)
        {
	        var labelStyle = context.DefaultPopupLabelStyle;
	        var controlStyle = context.DefaultPopupControlStyle;
            BGRuntimeUtility.Horizontal(() =>
            {
                Label("x", labelStyle);
                TextField(ref newX, controlStyle);
                
                Label("y", labelStyle);
                TextField(ref newY, controlStyle);
	            
                // The button is tested before any parsing, so parsing only runs on the pass where
                // Add was clicked.
                if (!GUILayout.Button("Add", context.DefaultPopupButtonStyle)) return;
                // Each component is parsed with float.TryParse under the current culture. If any
                // component fails, nothing is added and the typed text stays for correction, e.g.
                // x "1.5" with y "abc" adds no item.
                if (!float.TryParse(newX, out var x)) return;
                if (!float.TryParse(newY, out var y)) return;
	            
                var value = field.GetValue(entityIndex) as List<Vector2> ?? new List<Vector2>();
	            value.Add(new Vector2(x,y));
	            field.SetValue(entityIndex, value);
                
            });
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldListVector3))]
    public class BGRuntimeFieldManagerListVector3 : BGRuntimeFieldManagerListA<BGFieldListVector3>
    {
        private string newX, newY, newZ;

        protected override void AddPanel(BGFieldListVector3 field, int entityIndex, BGFieldCellContext context)
        {
	        var labelStyle = context.DefaultPopupLabelStyle;
	        var controlStyle = context.DefaultPopupControlStyle;
            BGRuntimeUtility.Horizontal(() =>
            {
                Label("x", labelStyle);
                TextField(ref newX, controlStyle);
                
                Label("y", labelStyle);
                TextField(ref newY, controlStyle);

                Label("z", labelStyle);
                TextField(ref newZ, controlStyle);
	            
                if (!GUILayout.Button("Add", context.DefaultPopupButtonStyle)) return;
                // Same rule as the two-component case: one bad component among the three cancels
                // the whole add.
                if (!float.TryParse(newX, out var x)) return;
                if (!float.TryParse(newY, out var y)) return;
                if (!float.TryParse(newZ, out var z)) return;
	            
                var value = field.GetValue(entityIndex) as List<Vector3> ?? new List<Vector3>();
	            value.Add(new Vector3(x,y,z));
	            field.SetValue(entityIndex, value);
                
            });
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldListVector4))]
    public class BGRuntimeFieldManagerListVector4 : BGRuntimeFieldManagerListA<BGFieldListVector4>
    {
        private string newX, newY, newZ, newW;

        protected override void AddPanel(BGFieldListVector4 field, int entityIndex, BGFieldCellContext context)
        {
	        var labelStyle = context.DefaultPopupLabelStyle;
	        var controlStyle = context.DefaultPopupControlStyle;
            BGRuntimeUtility.Horizontal(() =>
            {
                Label("x", labelStyle);
                TextField(ref newX, controlStyle);
                
                Label("y", labelStyle);
                TextField(ref newY, controlStyle);

                Label("z", labelStyle);
                TextField(ref newZ, controlStyle);

                Label("w", labelStyle);
                TextField(ref newW, controlStyle);
	            
                if (!GUILayout.Button("Add", context.DefaultPopupButtonStyle)) return;
                // All four components must parse, e.g. 1, 2, 3 with an empty w box adds nothing,
                // because TryParse fails on an empty string.
                if (!float.TryParse(newX, out var x)) return;
                if (!float.TryParse(newY, out var y)) return;
                if (!float.TryParse(newZ, out var z)) return;
                if (!float.TryParse(newW, out var w)) return;
	            
                var value = field.GetValue(entityIndex) as List<Vector4> ?? new List<Vector4>();
	            value.Add(new Vector4(x,y,z,w));
	            field.SetValue(entityIndex, value);
                
            });
        }
    }
	
}
