/*
 * Edits a field holding a list of related entities from one meta. A click opens a paged popup
 * where picking a row, in a data column or in the mark column, toggles that entity in or out of
 * the list. An Only included toggle limits the rows to entities already in the list. The toggle
 * state, pager and table are locals captured by the popup callback, so they persist between GUI
 * passes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldRelationMultiple))]
    public class BGRuntimeFieldManagerRelationMultiple : BGRuntimeFieldManagerWithButton<BGFieldRelationMultiple>
    {
        protected override string GetButtonText(BGFieldRelationMultiple fieldTyped, int entityIndex)
        {
            var list = fieldTyped[entityIndex];
            return list != null && list.Count>0 ? $"{list.Count} objects" : "[None]";
        }

        protected override void OnClick(BGFieldRelationMultiple field, int entityIndex, BGFieldCellContext context)
        {
            var onlySelected = false;
            var pager = new BGRuntimePager(()=>field.RelatedMeta.CountEntities);
            //default metaInfo table
            var table = new BGRuntimeFieldManagerRelationSingle.BGBasicEntityTable(field.RelatedMeta, context)
            {
                Provider = () =>
                {
                    var related = field[entityIndex];
                    // The current list is copied into a set on each draw; with onlySelected false,
                    // the predicate keeps every entity.
                    var hashSet = related == null ? new HashSet<BGEntity>() : new HashSet<BGEntity>(related);
                    var entities = field.RelatedMeta.FindEntities(entity => !onlySelected || hashSet.Contains(entity));
                    pager.Filter(entities);
                    return entities;
                }
            };
            
            var column = new TableColumnSelected(entity =>
            {
                var related = field[entityIndex];
                return related != null && related.Contains(entity);
            }, entityIndex);
            
            // Clicks on the mark column go through the same table event as clicks on a data cell.
            column.OnSelect += table.FireEvent;
            
            table.Add(column,0);
            table.OnSelect += (entity) =>
            {
                var related = field[entityIndex];
                // Toggles membership: with [A, B], picking B leaves [A] and picking C gives [A, B,
                // C]. A null list is created on the first add.
                if (related == null || !related.Contains(entity))
                {
                    related = related ?? new List<BGEntity>();
                    related.Add(entity);
                }
                else
                    related.Remove(entity);
                // Assigned back through the indexer so that a newly created list is stored in the
                // field.
                field[entityIndex] = related;
            };
            
            //menu
            BGRuntimeDatabaseEditor.Popup(600, 500, "Set value", () =>
            {
                //page + nav
                BGRuntimeUtility.Horizontal(() =>
                {
                    var newValue = GUILayout.Toggle(onlySelected, "Only included");
                    if (newValue != onlySelected)
                    {
                        // Returns to the first page whenever the filter flips, since the set of
                        // rows changes.
                        pager.Page = 0;
                        onlySelected = newValue;
                    }
                    pager.Gui();
                    GUILayout.FlexibleSpace();
                });

                //list
                table.Gui();
                // Always reports false, unlike the single-value editors, which report true after a
                // pick.
                return false;
            });
        }
        
        public class TableColumnSelected : BGRuntimeTable<BGEntity>.TableColumn
        {
            private readonly System.Func<BGEntity, bool> selected;
            private readonly int entityIndex;

            public event System.Action<BGEntity> OnSelect;
            public override string Name => "S";
            public override float Width => 22;

            public TableColumnSelected(System.Func<BGEntity,bool> selected, int entityIndex)
            {
                this.selected = selected;
                this.entityIndex = entityIndex;
            }

            public override void Gui(BGEntity item, BGTableColumnContext columnContext)
            {
                //bool
                var isSelected = selected(item);
                // The mark state is read before the click is handled, so on the pass of a click
                // the mark still shows the earlier state.
                GUILayout.Label("",columnContext.last ? BGRuntimeStyle.Cell : BGRuntimeStyle.CellLB, columnContext.options);
                var rect = GUILayoutUtility.GetLastRect();
                // A press inside this cell's rect raises OnSelect; the mark texture is drawn 22 by
                // 22 at the cell's top-left.
                if (Event.current.type == EventType.MouseDown && rect.Contains(Event.current.mousePosition))
                {
                    OnSelect?.Invoke(item);
                }
                if (isSelected)
                    GUI.DrawTexture(new Rect(rect) { height = 22, width = 22 },
                        BGBinaryRuntimeResources.BGSelected.Texture);
            }
        }
    }
}
