/*
 * Edits a cell that holds a list of entities, which may come from several tables. The cell button
 * shows "[None]" or a count. Clicking it opens a popup that first lists the related tables; once
 * one is picked, the popup shows that table's entities with an inclusion toggle column, a pager
 * and an "Only included" filter. Selecting an entity adds it to the cell's list if it is absent
 * and removes it if it is present. The popup's state lives in locals captured by the callbacks, so
 * it persists across the popup's passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
	[BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldManyRelationsMultiple))]
	public class BGRuntimeFieldManagerManyRelationsMultiple : BGRuntimeFieldManagerWithButton<BGFieldManyRelationsMultiple>
    {
		
		protected override string GetButtonText(BGFieldManyRelationsMultiple fieldTyped, int entityIndex)
		{
			var val = fieldTyped[entityIndex];
			// Null and empty lists both show "[None]", and removing the last entity leaves an
			// empty list rather than null.
			if (val == null || val.Count==0) return "[None]";
			return val.Count+" objects";
		}
		
		protected override void OnClick(BGFieldManyRelationsMultiple field, int entityIndex, BGFieldCellContext context)
		{
			
			//has only one level deep, since can't set many references to many references
			
			var onlySelected = false;

			var metaTable = new BGRuntimeFieldManagerManyRelationsSingle.BGBasicMetaTable(field.RelatedMetas);
			BGMetaEntity meta = null;
			//entity selector
			BGRuntimeFieldManagerRelationSingle.BGBasicEntityTable table = null;
			BGRuntimePager pager = null;
			metaTable.OnSelect += m =>
			{
				meta = m;
			};
			BGRuntimeDatabaseEditor.Popup(600, 500, "Set value", () =>
			{
				if (meta == null)
				{
					metaTable.Gui();
				}
				else
				{
					// The entity table and pager are rebuilt only when no table exists yet or a
					// different table was picked after going back. Picking the same table again
					// reuses them.
					if (table == null || !Equals(table.Meta, meta))
					{
						pager = new BGRuntimePager(()=>meta.CountEntities);
						table = new BGRuntimeFieldManagerRelationSingle.BGBasicEntityTable(meta, context)
						{
							//top level of relations only!
							Provider = () =>
							{
								var old = field[entityIndex];
								// A hash set copy of the cell's list is built on each call, for
								// the Contains checks in the filter below.
								var collection = old == null ? new HashSet<BGEntity>() : new HashSet<BGEntity>(old);
									
								var filtered = meta.FindEntities(entity => !onlySelected || collection.Contains(entity));
								pager.Filter(filtered);
								return filtered;
							}
						};
                            
						var toggleColumn = new BGRuntimeFieldManagerRelationMultiple.TableColumnSelected(entity =>
							{
								var list = field[entityIndex];
								return list != null && list.Contains(entity);
							}, entityIndex);
						toggleColumn.OnSelect += table.FireEvent;
						table.Add(toggleColumn, 0);
                            
						//callback
						table.OnSelect += entity =>
						{
							// Toggle example: from [A,B], selecting B gives [A] and selecting C
							// gives [A,B,C]. Writing the list back stores the list that was
							// created when the cell was null.
							var list = field[entityIndex];
							if (list==null || !list.Contains(entity))
							{
								list = list ?? new List<BGEntity>();
								list.Add(entity);
							}
							else
							{
								list.Remove(entity);
							}

							field[entityIndex] = list;
						};
						
					}
					BGRuntimeUtility.Horizontal(() =>
					{
						if (GUILayout.Button("<< Back", BGRuntimeStyle.Button, GUILayout.Width(60)))
						{
							meta = null;
							// ExitGUI ends this pass once the popup switches back to the table
							// list, because the controls already drawn belong to the entity stage.
							GUIUtility.ExitGUI();
						}
						var v = GUILayout.Toggle(onlySelected, "Only included");
						if (v!=onlySelected)
						{
							// The page resets to 0 when the filter changes, since the filtered set
							// can be shorter than the current page.
							pager.Page = 0;
							onlySelected = v;
						}
						
						
						
						pager.Gui();
                                
						GUILayout.FlexibleSpace();
					});
					table.Gui();
				}

				return false;
			}, null);

		}
	}
}
