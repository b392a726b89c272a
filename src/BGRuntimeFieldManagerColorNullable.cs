/*
 * Edits a nullable colour that holds a value, since Value throws when the field is empty. Clicking
 * the swatch drawn by the plain colour editor opens that editor's popup, and its result is written
 * back into the field.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldColorNullable))]
    public class BGRuntimeFieldManagerColorNullable : BGRuntimeFieldManagerNullable<Color>
    {
        protected override void EditValue(BGFieldCachedStructNullableA<Color> field, int entityIndex, GUILayoutOption[] options, BGFieldCellContext context)
        {
            var color = field[entityIndex].Value;
            if (!BGRuntimeFieldManagerColor.DrawColor(new BGFieldCellContext{options = options},color)) return;
            BGRuntimeFieldManagerColor.Popup(color, l =>field[entityIndex] = l, context);
        }
    }
}
