/*
 * Edits a nullable 3D vector that holds a value, since Value throws when the field is empty. The
 * cell button shows the vector as text and opens the plain Vector3 popup, whose result is written
 * back into the field.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector3Nullable))]
    public class BGRuntimeFieldManagerVector3Nullable : BGRuntimeFieldManagerNullable<Vector3>
    {
        protected override void EditValue(BGFieldCachedStructNullableA<Vector3> field, int entityIndex, GUILayoutOption[] options, BGFieldCellContext context)
        {
            if (!GUILayout.Button($"{field[entityIndex].Value}", BGRuntimeStyle.CellButtonLB, options)) return;
            
            BGRuntimeFieldManagerVector3.Popup(field[entityIndex].Value, l =>field[entityIndex] = l, context);
        }
    }
}
