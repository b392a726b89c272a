/*
 * Popup editors for fields that hold lists of numbers or quaternions. The cell button joins the
 * elements with ", ". The popup draws a type-specific add panel on top, whose text fields parse a
 * new element, append it and store the list with SetValue. Below it, a scroll view lists each
 * element with a delete button that removes it from the stored list in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeFieldManagerListA<T> : BGRuntimeFieldManagerWithButton<T> 
        where T : BGField
    {
        protected abstract void AddPanel(T field, int entityIndex,BGFieldCellContext bgFieldCellContext);

        protected override string GetButtonText(T fieldTyped, int entityIndex)
        {
            // Returns "[None]" for a value that is null, empty or not an IList; otherwise for
            // example "1, 2.5".
            var value = fieldTyped.GetValue(entityIndex) as IList;
            if (value == null || value.Count == 0) return "[None]";
            var text = "";
            for (var i = 0; i < value.Count; i++)
            {
                if (i != 0) text += ", ";
                text += value[i];
            }
            return text;
        }

        protected override void OnClick(T field, int entityIndex, BGFieldCellContext context)
        {
            var scrollPane = new BGRuntimeScrollView(() =>
            {
                var labelStyle = context.DefaultPopupLabelStyle;
                // Read on each frame; a null list shows "No values" instead of rows.
                var list = field.GetValue(entityIndex) as IList;
                if (list == null)
                {
                    GUILayout.Label("No values",labelStyle);
                }
                else
                {
                    var style = context.GetPopupStyle(BGRuntimeStyle.CellLB);
                    // Measured once from sample text so that every row shares one height.
                    var height = style.CalcSize(new GUIContent("Ty")).y;

                    for (var i = 0; i < list.Count; i++)
                    {
                        var value = list[i];                         
                        BGRuntimeUtility.Horizontal(()=>
                        {
                            GUILayout.Label(value.ToString(),style,GUILayout.Height(height),GUILayout.ExpandWidth(true));
                            if (!GUILayout.Button("",context.GetPopupStyle(BGRuntimeStyle.ButtonDelete),GUILayout.Height(height),GUILayout.Width(22)))
                            {
                                return;
                            }
                            // Removes from the stored list itself, without SetValue; ExitGUI then
                            // stops the pass so the loop does not go on over the shortened list.
                            list.RemoveAt(i);
                            GUIUtility.ExitGUI();
                        });
                    }


                }

            },makeScrollViewVertical:false);

            
            // The add panel is drawn above the list on each frame, and this callback never closes
            // the popup.
            BGRuntimeDatabaseEditor.Popup(500,400,"Set value",()=>
                {

                    AddPanel(field,entityIndex,context);
                    
                    scrollPane.Gui();
                    return false;
                }
            );
        }
    }

    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldListDouble))]
    public class BGRuntimeFieldManagerListDouble : BGRuntimeFieldManagerListA<BGFieldListDouble>
    {
        /// <summary>
        /// Typed text for the next element, kept between frames in this manager instance.
        /// </summary>
        string newValue;

        protected override void AddPanel(BGFieldListDouble field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeUtility.Horizontal(()=>
                {

                    newValue = GUILayout.TextField(newValue,context.DefaultPopupControlStyle);
                    if (GUILayout.Button("Add",context.DefaultPopupButtonStyle))
                    {
                        // Text that does not parse adds nothing and stays in the field; parsing
                        // uses the current culture.
                        if (double.TryParse(newValue, out var value))
                        {
                            // A missing list is replaced with a new one, and SetValue stores the
                            // result either way.
                            var list = field.GetValue(entityIndex) as List<double>;
                            if (list == null) list = new List<double>();
                            list.Add(value);
                            field.SetValue(entityIndex, list);
                        }
                    }
                }
            );

        }
    }
    
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldListFloat))]
    public class BGRuntimeFieldManagerListFloat : BGRuntimeFieldManagerListA<BGFieldListFloat>
    {
        /// <summary>
        /// Typed text for the next element, kept between frames in this manager instance.
        /// </summary>
        string newValue;

        protected override void AddPanel(BGFieldListFloat field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeUtility.Horizontal(()=>
                {

                    newValue = GUILayout.TextField(newValue,context.DefaultPopupControlStyle);
                    if (GUILayout.Button("Add",context.DefaultPopupButtonStyle))
                    {
                        // Follows the same add pattern as the double editor, but parses a float.
                        if (float.TryParse(newValue, out var value))
                        {
                            var list = field.GetValue(entityIndex) as List<float>;
                            if (list == null) list = new List<float>();
                            list.Add(value);
                            field.SetValue(entityIndex, list);
                        }
                    }
                }
            );

        }
    }
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldListInt))]
    public class BGRuntimeFieldManagerListInt : BGRuntimeFieldManagerListA<BGFieldListInt>
    {
        /// <summary>
        /// Typed text for the next element, kept between frames in this manager instance.
        /// </summary>
        string newValue;

        protected override void AddPanel(BGFieldListInt field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeUtility.Horizontal(()=>
                {

                    newValue = GUILayout.TextField(newValue,context.DefaultPopupControlStyle);
                    if (GUILayout.Button("Add",context.DefaultPopupButtonStyle))
                    {
                        // Follows the same add pattern, but parses an int, so "1.5" or values out
                        // of int range add nothing.
                        if (int.TryParse(newValue, out var value))
                        {
                            var list = field.GetValue(entityIndex) as List<int>;
                            if (list == null) list = new List<int>();
                            list.Add(value);
                            field.SetValue(entityIndex, list);
                        }
                    }
                }
            );

        }
    }
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldListLong))]
    public class BGRuntimeFieldManagerListLong : BGRuntimeFieldManagerListA<BGFieldListLong>
    {
        /// <summary>
        /// Typed text for the next element, kept between frames in this manager instance.
        /// </summary>
        string newValue;

        protected override void AddPanel(BGFieldListLong field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeUtility.Horizontal(()=>
                {

                    newValue = GUILayout.TextField(newValue,context.DefaultPopupControlStyle);
                    if (GUILayout.Button("Add",context.DefaultPopupButtonStyle))
                    {
                        // Follows the same add pattern, but parses a 64-bit integer.
                        if (long.TryParse(newValue, out var value))
                        {
                            var list = field.GetValue(entityIndex) as List<long>;
                            if (list == null) list = new List<long>();
                            list.Add(value);
                            field.SetValue(entityIndex, list);
                        }
                    }
                }
            );

        }
    }
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldListQuaternion))]
    public class BGRuntimeFieldManagerListQuaternion : BGRuntimeFieldManagerListA<BGFieldListQuaternion>
    {
        /// <summary>
        /// The four typed components of the next rotation, kept between frames.
        /// </summary>
        string newX;
        string newY;
        string newZ;
        string newW;

        protected override void AddPanel(BGFieldListQuaternion field, int entityIndex, BGFieldCellContext context)
        {
            var labelStyle = context.DefaultPopupLabelStyle;
            var controlStyle =context.DefaultPopupControlStyle;
            BGRuntimeUtility.Horizontal(()=>
                {
                    Label("x",labelStyle);
                    TextField(ref newX,controlStyle);
                    
                    Label("y",labelStyle);
                    TextField(ref newY,controlStyle);
                    
                    Label("z",labelStyle);
                    TextField(ref newZ,controlStyle);
                    
                    Label("w",labelStyle);
                    TextField(ref newW,controlStyle);
                    if (GUILayout.Button("Add",context.DefaultPopupButtonStyle))
                    {

                        // All four parts must parse or nothing is added. Values are used as typed,
                        // without normalizing, so 0, 0, 0, 1 gives the identity rotation.
                        if (float.TryParse(newX, out var x) && float.TryParse(newY, out var y) && float.TryParse(newZ, out var z) && float.TryParse(newW, out var w))
                        {
                            var list = field.GetValue(entityIndex) as List<Quaternion>;
                            if (list == null) list = new List<Quaternion>();
                            list.Add(new Quaternion(x,y,z,w));
                            field.SetValue(entityIndex, list);
                        }
                    }
                }
            );

        }
    }
}
