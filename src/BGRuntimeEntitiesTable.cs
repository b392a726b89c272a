/*
 * The table of one meta's rows in the runtime editor: the row index, a delete button and one
 * resizable column per field, whose cells are drawn by the field's manager. The rows are the
 * meta's entities, cut by the filters in provider, sorted by the chosen column and then paged by
 * the table's own pager, which sits in a toolbar above the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGRuntimeEntitiesTable : BGRuntimeTable<BGEntity>
    {
        protected readonly BGRuntimeEntitiesTableContext context;
        protected readonly List<BGRuntimeEntityFilterI> provider = new List<BGRuntimeEntityFilterI>();
        private readonly BGRuntimePager pager;
        private BGMetaEntity current;
        private int pageSize = BGRuntimePager.DefaultPageSize;
        private TableColumn sortColumn;
        private bool sortDescending;

        public BGRuntimeEntitiesTable(BGRuntimeEntitiesTableContext context)
        {
            this.context = context;
            pager = new BGRuntimePager(() => current.CountEntities)
            {
                SizeGetter = () => pageSize,
                SizeSetter = size => pageSize = size,
                guiCustomization = context.guiCustomization
            };
            provider.Add(pager);
            Provider = Rows;
            OnAdd = () => current.NewEntity();
        }

        /// <summary>
        /// The meta shown; setting it rebuilds the columns and goes back to the first page.
        /// </summary>
        public BGMetaEntity Current
        {
            get => current;
            set
            {
                current = value;
                sortColumn = null;
                Clear();
                Add(new IndexColumn(context));
                Add(new DeleteColumn(entity =>
                {
                    entity.Meta.DeleteEntity(entity);
                    GUIUtility.ExitGUI();
                }));
                value.ForEachField(metaField => Add(new FieldColumn(metaField, context)));
                pager.Page = 0;
            }
        }

        protected override int RowHeight => 22 + context.guiCustomization.cellFontSizeExtra;

        private List<BGEntity> Rows()
        {
            var rows = current.FindEntities();
            foreach (var filter in provider) if (!filter.RequireSortedList) filter.Filter(rows);
            if (sortColumn != null)
            {
                sortColumn.Sort(rows);
                if (sortDescending) rows.Reverse();
            }
            foreach (var filter in provider) if (filter.RequireSortedList) filter.Filter(rows);
            return rows;
        }

        public override void Gui()
        {
            BGRuntimeUtility.Horizontal(() =>
            {
                TopLeftButton();
                pager.Gui();
                GUILayout.FlexibleSpace();
            });
            ViewPort = new Vector2(Screen.width, Screen.height - (GUILayoutUtility.GetLastRect().yMax + HeaderHeight));
            base.Gui();
        }

        /// <summary>
        /// Drawn at the left of the toolbar: the meta's name.
        /// </summary>
        protected virtual void TopLeftButton()
        {
            GUILayout.Label(current.Name, context.guiCustomization.GetToolbarStyle(BGRuntimeStyle.TableName));
        }

        /// <summary>
        /// A click on a sortable header sorts by its column, and a click on the sorted one reverses.
        /// </summary>
        protected override void OnHeaderDraw(Rect[] rects)
        {
            var e = Event.current;
            if (e.type != EventType.MouseDown || !GUI.enabled) return;
            for (var i = 0; i < rects.Length; i++)
            {
                if (columns[i].Sort == null || !rects[i].Contains(e.mousePosition)) continue;
                sortDescending = sortColumn == columns[i] && !sortDescending;
                sortColumn = columns[i];
                e.Use();
                return;
            }
        }

        protected override GUIStyle GetTableHeaderStyle(TableColumn tableColumn, int index)
        {
            if (tableColumn != sortColumn) return base.GetTableHeaderStyle(tableColumn, index);
            return sortDescending ? BGRuntimeStyle.CellHeaderDesc : BGRuntimeStyle.CellHeaderAsc;
        }

        private class IndexColumn : TableColumn
        {
            private readonly BGRuntimeEntitiesTableContext context;

            public IndexColumn(BGRuntimeEntitiesTableContext context)
            {
                this.context = context;
            }

            public override string Name => "#";
            public override float Width => 40;

            public override void Gui(BGEntity item, BGTableColumnContext columnContext)
            {
                GUILayout.Label("" + item.Index, context.guiCustomization.GetCellStyle(BGRuntimeStyle.CellLB), columnContext.options);
            }
        }

        protected class FieldColumn : TableColumn
        {
            public readonly BGField Field;
            private readonly BGRuntimeEntitiesTableContext context;
            private readonly BGRuntimeFieldManager manager;
            private float width = 120;

            public FieldColumn(BGField field, BGRuntimeEntitiesTableContext context)
            {
                Field = field;
                this.context = context;
                manager = BGRuntimeFieldManager.GetManager(field.GetType());
                SetWidth = w => width = w;
                Sort = Compare;
            }

            public override string Name => Field.Name;
            public override float Width => width;

            public override void Gui(BGEntity item, BGTableColumnContext columnContext)
            {
                manager.Edit(new BGFieldCellContext
                {
                    entity = item, context = context, field = Field, width = width, last = columnContext.last, options = columnContext.options
                });
            }

            /// <summary>
            /// By value: comparable values by their order, others by their text, equal ones in row order.
            /// </summary>
            private void Compare(List<BGEntity> rows)
            {
                rows.Sort((a, b) =>
                {
                    var x = Field.GetValue(a.Index);
                    var y = Field.GetValue(b.Index);
                    var result = x is IComparable comparable && y != null
                        ? comparable.CompareTo(y)
                        : string.CompareOrdinal(Field.ToString(a.Index), Field.ToString(b.Index));
                    return result != 0 ? result : a.Index.CompareTo(b.Index);
                });
            }
        }
    }
}
