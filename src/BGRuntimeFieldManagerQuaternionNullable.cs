/*
 * Edits a nullable rotation that holds a value, since Value throws when the field is empty. The
 * cell button shows the rotation as text and opens the plain quaternion popup, whose result is
 * written back into the field.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldQuaternionNullable))]
    public class BGRuntimeFieldManagerQuaternionNullable : BGRuntimeFieldManagerNullable<Quaternion>
    {
        protected override void EditValue(BGFieldCachedStructNullableA<Quaternion> field, int entityIndex, GUILayoutOption[] options, BGFieldCellContext context)
        {
            if (!GUILayout.Button($"{field[entityIndex].Value}", BGRuntimeStyle.CellButtonLB, options)) return;
            BGRuntimeFieldManagerQuaternion.Popup(field[entityIndex].Value, l =>field[entityIndex] = l, context);
        }
    }
}
