/*
 * Edits a field that points at one entity from any of several allowed metas, through a two-stage
 * popup. In the first stage the popup lists the metas as buttons. Picking one switches the same
 * popup to a paged entity table for that meta. The chosen meta, pager and table are locals
 * captured by the popup callback, so they persist across IMGUI passes. Picking a row writes that
 * entity straight into the field.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldManyRelationsSingle))]
    public class BGRuntimeFieldManagerManyRelationsSingle : BGRuntimeFieldManagerWithButton<BGFieldManyRelationsSingle>
    {
        protected override string GetButtonText(BGFieldManyRelationsSingle fieldTyped, int entityIndex)
        {
            var entity = fieldTyped[entityIndex];
            // Shows meta, entity name and row index, e.g. Items.Sword #3; an empty cell shows
            // [None].
            return entity != null ? $"{entity.MetaName}.{entity.Name} #{entity.Index}" : "[None]";
        }

        protected override void OnClick(BGFieldManyRelationsSingle field, int entityIndex, BGFieldCellContext context)
        {
            var metaTable = new BGBasicMetaTable(field.RelatedMetas);
            BGMetaEntity meta = null;
            BGEntity selected = null;
            BGRuntimeFieldManagerRelationSingle.BGBasicEntityTable table = null;
            BGRuntimePager pager = null;
            
            // Once meta is set, the callback stops drawing the meta list, so the first meta picked
            // stays in use for this popup.
            metaTable.OnSelect += m => meta = m;

            BGRuntimeDatabaseEditor.Popup(600, 520, "Set value", () =>
            {
                if (meta == null)
                {
                    metaTable.Gui();
                }
                else
                {
                    if (table == null)
                    {
                        // Built lazily on the first pass after a meta is chosen, so the pager and
                        // table are tied to that meta.
                        pager = new BGRuntimePager(() => meta.CountEntities);
                        table = new BGRuntimeFieldManagerRelationSingle.BGBasicEntityTable(meta, context)
                            {Provider = () =>
                            {
                                // Each draw refetches all entities of the meta, and the pager
                                // filters the list in place before the table shows it.
                                var list = meta.FindEntities();
                                pager.Filter(list);
                                return list;
                            }
                        };
                        // Inserted at position 0 so the mark column comes first; it marks the row
                        // equal to the field's current value.
                        table.Add(new BGRuntimeFieldManagerRelationSingle.TableColumnSelected(entity => Equals(field[entityIndex],entity), entityIndex), 0);
                        table.OnSelect += entity =>
                        {
                            selected = entity;
                            field[entityIndex] = entity;
                        };
                    }
                    //page + nav
                    BGRuntimeUtility.Horizontal(() =>
                    {
                        pager.Gui();
                        GUILayout.FlexibleSpace();
                    });
                    //list
                    table.Gui();
                }
                // Reports true to the popup once any row has been picked.
                return selected != null;
            });
        }

        /// <summary>
        /// Lists the given metas one per row in a single button column, and a click reaches
        /// OnSelect through FireEvent.
        /// </summary>
        public class BGBasicMetaTable : BGRuntimeTable<BGMetaEntity>
        {
            public BGBasicMetaTable(List<BGMetaEntity> metas)
            {
                Provider = () => metas;
                Add(new MetaNameTableColumn(this));
            }

            protected override int RowHeight => 22;

            public event System.Action<BGMetaEntity> OnSelect;
            public void FireEvent(BGMetaEntity meta)
            {
                OnSelect?.Invoke(meta);
            }
        }

        private class MetaNameTableColumn : BGRuntimeTable<BGMetaEntity>.TableColumn
        {
            private readonly BGBasicMetaTable table;

            public override string Name => "Select a meta";
            public override float Width => 400;

            public MetaNameTableColumn(BGBasicMetaTable table)
            {
                this.table = table;
            }

            public override void Gui(BGMetaEntity item, BGTableColumnContext context)
            {
                // Raises the owning table's event only on the pass where the button is clicked.
                if (!GUILayout.Button(item.Name, BGRuntimeStyle.CellButton, context.options)) return;
                table.FireEvent(item);
            }
        }


    }
}
