/*
 * Popup editors for enum fields. The single-value enum, byte and short field types share
 * BGRuntimeFieldManagerEnumA, which lists each enum value as a button; a click sets that value and
 * closes the popup. The list manager shows each value with a toggle and edits the entity's list in
 * place, and its popup is never closed from here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldEnum))]
    public class BGRuntimeFieldManagerEnum : BGRuntimeFieldManagerEnumA<BGFieldEnum>
    {
    }
    
    public abstract class BGRuntimeFieldManagerEnumA<T> : BGRuntimeFieldManagerWithButton<T>
        where T : BGField
    {
        /// <summary>
        /// The field is cast to BGFieldEnumI for its enum type; the values are read once, when the
        /// cell is clicked.
        /// </summary>
        protected override void OnClick(T field, int entityIndex, BGFieldCellContext context)
        {
            // Shared by the scroll-view callback and the popup callback; the popup closes once a
            // value has been set.
            var exit = false;
            var values = Enum.GetValues(((BGFieldEnumI)field).EnumType);
            var scrollPane = new BGRuntimeScrollView(() =>
            {

                var buttonStyle = context.DefaultPopupButtonStyle;

                foreach (var value in values)
                {
                    // Only the clicked button writes its value to the entity.
                    if (!GUILayout.Button(value.ToString(),buttonStyle)) continue;
                    field.SetValue(entityIndex,value);
                    exit = true;
                }
            },makeScrollViewVertical:false);

            
            BGRuntimeDatabaseEditor.Popup(400,400,"Set value",()=>
                {
                    scrollPane.Gui();
                    return exit;
                }
                );

        }
    }

    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldEnumByte))]
    public class BGRuntimeFieldManagerEnumByte : BGRuntimeFieldManagerEnumA<BGFieldEnumByte>
    {
    }
    
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldEnumList))]
    public class BGRuntimeFieldManagerEnumList : BGRuntimeFieldManagerWithButton<BGFieldEnumList>
    {
        protected override string GetButtonText(BGFieldEnumList fieldTyped, int entityIndex)
        {
            // Returns "[None]" for a null or empty list; otherwise joins the values, so a list of
            // A and B gives "A, B".
            var value = fieldTyped[entityIndex];
            if (value == null || value.Count == 0) return "[None]";
            var text = "";
            for (var i = 0; i < value.Count; i++)
            {
                if (i != 0) text += ", ";
                text += value[i];
            }
            return text;
        }

        protected override void OnClick(BGFieldEnumList field, int entityIndex, BGFieldCellContext context)
        {
            var values = Enum.GetValues(field.EnumType);
            var scrollPane = new BGRuntimeScrollView(() =>
            {

                // The list is read again on each frame, so the toggles reflect the value as
                // stored.
                var list = field[entityIndex];

                foreach (var value in values)
                    BGRuntimeUtility.Horizontal(()=>
                    {
                        var labelStyle = context.GetPopupStyle(BGRuntimeStyle.CellLB);
                        var valueString = ""+value;

                        var size = labelStyle.CalcSize(new GUIContent(valueString));
                        GUILayout.Label(valueString,labelStyle,GUILayout.Height(size.y),GUILayout.ExpandWidth(true));
                        
                        // Nothing is written when a toggle keeps its state.
                        var before = list != null && list.Contains((Enum)value);
                        var after = GUILayout.Toggle(before, "", context.GetPopupStyle(BGRuntimeStyle.CellToggle),GUILayout.Width(30),GUILayout.Height(size.y));

                        if (before == after) return;
                        // Ticking creates the list on first use and appends the value; unticking
                        // removes every equal entry. The list is then assigned back to the field.
                        if (after)
                        {
                            if (list == null) list = new List<Enum>();
                            list.Add((Enum)value);
                        }
                        else list.RemoveAll(v=>Equals(v,value));
                        
                        field[entityIndex] = list;
                    });

            },makeScrollViewVertical:false);

            
            // Always returns false, so this callback never closes the popup.
            BGRuntimeDatabaseEditor.Popup(200,400,"Set value",()=>
                {
                    scrollPane.Gui();
                    return false;
                }
                );
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManagerAttribute(FieldType = typeof(BGFieldEnumShort))]
    public class BGRuntimeFieldManagerEnumShort : BGRuntimeFieldManagerEnumA<BGFieldEnumShort>
    {
    }
}
