/*
 * Edits a nullable 4D vector that holds a value, since Value throws when the field is empty. The
 * cell button shows the vector as text and opens the plain Vector4 popup, whose result is written
 * back into the field.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector4Nullable))]
    public class BGRuntimeFieldManagerVector4Nullable : BGRuntimeFieldManagerNullable<Vector4>
    {
        protected override void EditValue(BGFieldCachedStructNullableA<Vector4> field, int entityIndex, GUILayoutOption[] options, BGFieldCellContext context)
        {
            if (!GUILayout.Button($"{field[entityIndex].Value}", BGRuntimeStyle.CellButtonLB, options)) return;

            BGRuntimeFieldManagerVector4.Popup(field[entityIndex].Value, l =>field[entityIndex] = l, context);

        }
    }
}
