/*
 * Edits a nullable 2D vector that holds a value, since Value throws when the field is empty. The
 * cell button shows the vector as text and opens the plain Vector2 popup, whose result is written
 * back into the field.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector2Nullable))]
    public class BGRuntimeFieldManagerVector2Nullable : BGRuntimeFieldManagerNullable<Vector2>
    {
        protected override void EditValue(BGFieldCachedStructNullableA<Vector2> field, int entityIndex, GUILayoutOption[] options, BGFieldCellContext context)
        {
            if (!GUILayout.Button($"{field[entityIndex].Value}", BGRuntimeStyle.CellButtonLB, options)) return;
            BGRuntimeFieldManagerVector2.Popup(field[entityIndex].Value, l =>field[entityIndex] = l, context);
        }
    }
}
