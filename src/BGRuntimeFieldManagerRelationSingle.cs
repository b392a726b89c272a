/*
 * Edits a field pointing at one entity of a fixed meta, and provides the entity table and columns
 * that the other relation editors reuse. A click opens a paged popup listing every entity of the
 * related meta, with one column per field plus a mark column for the current value. Clicking any
 * data cell writes that entity into the field. Cells pass clicks through
 * TableColumnDefault.OnSelect to the table's FireEvent, then on to its OnSelect, which the caller
 * subscribes to.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldRelationSingle))]
    public class BGRuntimeFieldManagerRelationSingle : BGRuntimeFieldManagerWithButton<BGFieldRelationSingle>
    {
        protected override string GetButtonText(BGFieldRelationSingle fieldTyped, int entityIndex)
        {
            var related = fieldTyped[entityIndex];
            // Shows name and row index, e.g. Sword #3, or [None] when the cell is empty.
            return related != null ? $"{related.Name} #{related.Index}" : "[None]";
        }

        protected override void OnClick(BGFieldRelationSingle field, int entityIndex, BGFieldCellContext context)
        {
            var pager = new BGRuntimePager(()=>field.RelatedMeta.CountEntities);
            //menu
            //default metaInfo table
            var table = new BGBasicEntityTable(field.RelatedMeta, context)
            {
                Provider = () =>
                {
                    // All entities are refetched on every draw, and the pager filters the list in
                    // place.
                    var entities = field.RelatedMeta.FindEntities();
                    pager.Filter(entities);
                    return entities;
                }
            };
            //selected column
            table.Add(new TableColumnSelected(entity => Equals(field[entityIndex], entity), entityIndex), 0);
            //set selected on select
            BGEntity selected = null;
            table.OnSelect += (entity) =>
            {
                // selected stays set after the first pick, so from then on the callback reports
                // true to the popup.
                selected = entity;
                field[entityIndex] = entity;
            };
            
            BGRuntimeDatabaseEditor.Popup(600, 520, "Set value", () =>
            {
                //page + nav
                BGRuntimeUtility.Horizontal(() =>
                {
                    pager.Gui();
                    GUILayout.FlexibleSpace();
                });
                //list
                table.Gui();
                return selected!=null;
            });
            
        }

        //------------------------- metainfo that we can select
        public class BGBasicEntityTable : BGRuntimeTable<BGEntity>
        {
            private readonly BGFieldCellContext context;
            private readonly BGMetaEntity meta;

            public event System.Action<BGEntity> OnSelect;

            public BGMetaEntity Meta => meta;

            /// <summary>
            /// Builds one text column per field of the meta, in ForEachField order. A null field
            /// string shows as empty text, and every column's clicks are routed to FireEvent.
            /// </summary>
            public BGBasicEntityTable(BGMetaEntity meta, BGFieldCellContext context)
            {
                this.meta = meta;
                this.context = context;
                meta.ForEachField(field =>
                {
                    var column = new TableColumnDefault(field.Name, entity => field.ToString(entity.Index) ?? "",
                        context);
                    column.OnSelect += FireEvent;
                    Add(column);
                });

            }

            /// <summary>
            /// Grows with the extra popup font size, e.g. 22 + 4 = 26 when that setting is 4.
            /// </summary>
            protected override int RowHeight => 22 + context.context.guiCustomization.popupFontSizeExtra;

            public void FireEvent(BGEntity entity)
            {
                OnSelect?.Invoke(entity);
            }
        }

        //---------------------------------- one cell with value
        private class TableColumnDefault : BGRuntimeTable<BGEntity>.TableColumn
        {
            /// <summary>
            /// Starting width; SetWidth clamps later widths to at least 20, so 12 becomes 20.
            /// </summary>
            private float width = 100;
            private readonly string name;
            private readonly System.Func<BGEntity, string> valueGetter;
            private readonly BGFieldCellContext context;

            public event System.Action<BGEntity> OnSelect;
            public override string Name => name;
            public override float Width => width;

            public TableColumnDefault(string name, System.Func<BGEntity, string> valueGetter, BGFieldCellContext context)
            {
                this.name = name;
                this.valueGetter = valueGetter;
                this.context = context;

                SetWidth = (f) => width = System.Math.Max(20, f);
            }

            public override void Gui(BGEntity item, BGTableColumnContext columnContext)
            {
                // The last column gets the Cell style and the other columns get CellLB, each
                // passed through the context's popup style.
                UnityEngine.GUILayout.Label(valueGetter(item),
                    context.GetPopupStyle(columnContext.last
                        ? BGRuntimeStyle.Cell
                        : BGRuntimeStyle.CellLB), columnContext.options);
                if (UnityEngine.Event.current.type == UnityEngine.EventType.MouseDown &&
                    UnityEngine.GUILayoutUtility.GetLastRect().Contains(UnityEngine.Event.current.mousePosition))
                {
                    OnSelect?.Invoke(item);
                    // Consumes the mouse event so that no other control in the same GUI pass
                    // handles the same press.
                    UnityEngine.Event.current.Use();
                }

            }
        }

        /// <summary>
        /// Display-only mark column: unlike the one in the multiple-relation editor, it has no
        /// click handling. It draws the selected texture only where isSelected returns true.
        /// </summary>
        public class TableColumnSelected : BGRuntimeTable<BGEntity>.TableColumn
        {
            private readonly System.Func<BGEntity, bool> isSelected;
            private readonly int entityIndex;

            public override string Name => "S";
            public override float Width => 22;

            public TableColumnSelected(System.Func<BGEntity, bool> isSelected, int entityIndex)
            {
                this.isSelected = isSelected;
                this.entityIndex = entityIndex;
            }

            public override void Gui(BGEntity item, BGTableColumnContext columnContext)
            {
                UnityEngine.GUILayout.Label("",columnContext.last ? BGRuntimeStyle.Cell : BGRuntimeStyle.CellLB, columnContext.options);
                if (!isSelected(item)) return;
                var rect = UnityEngine.GUILayoutUtility.GetLastRect();
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(rect){height = 22,width = 22},
                    BGBinaryRuntimeResources.BGSelected.Texture);
            }
        }
    }
}
