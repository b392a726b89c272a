/*
 * Edits nullable bool, double, float, int and long cells. The generic base draws a "create" button
 * while the cell is null, and that button stores the type's default value. When the cell has a
 * value, the base draws a small remove button that sets it back to null, followed by the
 * type-specific editor from EditValue. The number editors show the value on a button and open the
 * popups of the non-nullable number managers, passing a setter that writes into the nullable cell.
 * The bool editor writes the toggle state back on every pass.
 */
using System;

namespace BansheeGz.BGDatabase
{
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldBoolNullable))]
	public class BGRuntimeFieldManagerBoolNullable : BGRuntimeFieldManagerNullable<bool>
	{
		protected override void EditValue(BGFieldCachedStructNullableA<bool> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context)
		{
			// EditValue is only reached when the cell holds a value, so reading .Value does not
			// throw here.
			field[entityIndex] = UnityEngine.GUILayout.Toggle(field[entityIndex].Value, "", BGRuntimeStyle.CellToggleLB, options);
		}
	}
	
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldDoubleNullable))]
	public class BGRuntimeFieldManagerDoubleNullable : BGRuntimeFieldManagerNullable<double>
	{
		protected override void EditValue(BGFieldCachedStructNullableA<double> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context)
		{
		    
			if (!UnityEngine.GUILayout.Button(field[entityIndex] + "", BGRuntimeStyle.CellButtonLB, options)) return;
		    
			// The setter lambda captures field and entityIndex, so the popup can write into this
			// cell after this method has returned. The double converts implicitly to double? on
			// assignment.
			BGRuntimeFieldManagerDouble.Popup(field[entityIndex].Value,d=> field[entityIndex] = d,context);
		}
	}
	
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldFloatNullable))]
	public class BGRuntimeFieldManagerFloatNullable : BGRuntimeFieldManagerNullable<float>
	{
		protected override void EditValue(BGFieldCachedStructNullableA<float> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context)
		{
		    
			if (!UnityEngine.GUILayout.Button(field[entityIndex] + "", BGRuntimeStyle.CellButtonLB, options)) return;
		    
			BGRuntimeFieldManagerFloat.Popup(field[entityIndex].Value,d=> field[entityIndex] = d,context);
		}
	}
	
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldIntNullable))]
	public class BGRuntimeFieldManagerIntNullable : BGRuntimeFieldManagerNullable<int>
	{
		protected override void EditValue(BGFieldCachedStructNullableA<int> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context)
		{
		    
			if (!UnityEngine.GUILayout.Button(field[entityIndex] + "", BGRuntimeStyle.CellButtonLB, options)) return;
		    
			BGRuntimeFieldManagerInt.Popup(field[entityIndex].Value,d=> field[entityIndex] = d,context);
		}
	}
	
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldLongNullable))]
	public class BGRuntimeFieldManagerLongNullable : BGRuntimeFieldManagerNullable<long>
	{
		protected override void EditValue(BGFieldCachedStructNullableA<long> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context)
		{
		    
			if (!UnityEngine.GUILayout.Button(field[entityIndex] + "", BGRuntimeStyle.CellButtonLB, options)) return;
		    
			BGRuntimeFieldManagerLong.Popup(field[entityIndex].Value,d=> field[entityIndex] = d,context);
		}
	}
	
	public abstract class BGRuntimeFieldManagerNullable<T> : BGRuntimeFieldManager where T : struct
	{
		/// <summary>
		/// Subclasses draw only the editor for a present value, within the layout options they are
		/// given.
		/// </summary>
		protected abstract void EditValue(BGFieldCachedStructNullableA<T> field, int entityIndex, UnityEngine.GUILayoutOption[] options, BGFieldCellContext context);
		
		public override void Edit(BGFieldCellContext context)
		{
			var field = (BGFieldCachedStructNullableA<T>) context.field;
			var value = field[context.entity.Index];
			if (!value.HasValue)
			{
				// The button reads its style from context.styles[0], which is filled before
				// PreProcess. When PreProcess returns true, neither the default button nor
				// PostProcess runs.
				context.styles[0] = context.DefaultButtonCellStyle;
				if (!BGRuntimeEntitiesTableCustomProcessor.PreProcess(context))
				{
					var result = UnityEngine.GUILayout.Button("create", context.styles[0], context.options);
					BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
                
					if (result)
					{
						// new T() is the type's default, so "create" stores false for bool and 0
						// for the number types.
						field[context.entity.Index] = new T();
						// ExitGUI ends the current GUI pass right after the cell changes from null
						// to a value. The rest of the pass therefore does not lay out controls for
						// the old state.
						UnityEngine.GUIUtility.ExitGUI();
						return;
					}
                
				}
				
			}
			
			else
			{
				
				// The background style for the remove button is chosen by whether the cell is
				// marked last.
				context.styles[0] = context.context.guiCustomization.GetCellStyle(context.last? BGRuntimeStyle.ButtonBackground : BGRuntimeStyle.ButtonBackgroundLB);
				
				if (!BGRuntimeEntitiesTableCustomProcessor.PreProcess(context))
				{
					var result = UnityEngine.GUILayout.Button("",context.styles[0],BGRuntimeUtility.GetOptions(22,22));
					// The remove icon is painted only on Repaint events, inside the rectangle the
					// button just took.
					if (BGRuntimeUtility.EventIsRepaint)
					{
						var rect = UnityEngine.GUILayoutUtility.GetLastRect();
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rect.x+6,rect.y+4,10,10),BGBinaryRuntimeResources.BGRemoveIcon.Texture);
					}
					BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
					if (result)
					{
						field[context.entity.Index] = null;
						// ExitGUI throws to end the pass, so after a removal the EditValue call
						// below never runs on the now-null cell.
						UnityEngine.GUIUtility.ExitGUI();
					}
			
					// The value editor gets context.width minus 22, leaving room for the remove
					// button beside it. For example, a 120-wide cell gives 98.
					EditValue(field,context.entity.Index,BGRuntimeUtility.GetOptions(context.width - 22,22), context);
				}
			}
				

		}

	}
	
}
