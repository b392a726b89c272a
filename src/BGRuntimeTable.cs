/*
 * Draws a generic IMGUI table: a header row that follows the body's horizontal scroll, then a
 * scroll view listing the rows from Provider, one horizontal group per item, with each column
 * drawing its own cell. Gui draws headers first because DrawHeaders sizes the rects and contexts
 * arrays and builds the per-column layout options that DrawRows then hands to the columns. When
 * ViewPort is set, only rows within the visible area are drawn, and empty space stands in for the
 * rest. Columns with a SetWidth callback can be resized by dragging their header's right border.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    /// <summary>
    /// Subclasses fill the columns with Add and may set OnAdd and ViewPort or override the row and
    /// header heights.
    /// </summary>
    public class BGRuntimeTable<T> : BGRuntimeView
    {
        /// <summary>
        /// List order is draw order for both headers and cells, and its indexes line up with rects
        /// and contexts.
        /// </summary>
        protected readonly List<TableColumn> columns = new List<TableColumn>();
        /// <summary>
        /// Its content callback is DrawRows. Its Position drives both row culling and the header's
        /// horizontal offset.
        /// </summary>
        private readonly BGRuntimeScrollView scrollView;
        /// <summary>
        /// Invoked without a null check on each body draw, so it must be assigned before Gui runs.
        /// A null or empty result shows a No data label instead of rows.
        /// </summary>
        public Func<List<T>> Provider;
        /// <summary>
        /// Set on a mouse down inside a header's resize zone, and cleared by MouseUp in DrawHeaders
        /// or by OnMouseUp.
        /// </summary>
        private TableColumn resizingColumn;

        private Rect[] rects;
        /// <summary>
        /// Rebuilt on every header draw, so a width change takes effect in the rows of that same
        /// Gui call.
        /// </summary>
        private BGTableColumnContext[] contexts;
        protected Action OnAdd;
        /// <summary>
        /// Null draws every row. Otherwise its y is the visible body height used to cull rows.
        /// </summary>
        protected Vector2? ViewPort;

        /// <summary>
        /// Culling assumes every row is exactly this tall.
        /// </summary>
        protected virtual int RowHeight => 22;

        public BGRuntimeTable()
        {
            scrollView = new BGRuntimeScrollView(DrawRows, false, false);
        }

        protected void Clear()
        {
            columns.Clear();
        }

        /// <summary>
        /// An index of -1 appends. Any other index inserts before that position, and List.Insert
        /// throws when the index is outside 0..Count.
        /// </summary>
        public void Add(TableColumn column, int index = -1)
        {
            if (index == -1)
                columns.Add(column);
            else columns.Insert(index, column);
        }

        public override void Gui()
        {
            DrawHeaders();
            scrollView.Gui();
        }

        /// <summary>
        /// Ends any column resize in progress from outside the table, as DrawHeaders does when it
        /// sees MouseUp.
        /// </summary>
        public void OnMouseUp()
        {
            resizingColumn = null;
        }

        //rows 
        private void DrawRows()
        {
            var list = Provider();
            if (list == null || list.Count == 0)
            {
                GUILayout.Label("No data", BGRuntimeStyle.Editor_label);
                return;
            }

            if (ViewPort == null)
            {
                //display whole list
                for (var i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    //draw columns
                    BGRuntimeUtility.Horizontal(() =>
                    {
                        // contexts was sized to the column count by DrawHeaders earlier in the
                        // same Gui call.
                        for (var j = 0; j < columns.Count; j++) columns[j].Gui(item, contexts[j]);
                    });
                }
            }
            else
            {
                //display part of the list
                var isTopArea = false;
                var topOffset = scrollView.Position;
                var rowHeight = RowHeight;
                for (var i = 0; i < list.Count; i++)
                {
                    //determinate if scrolled too deep
                    if (!isTopArea)
                    {
                        // This is the bottom edge of row i, and the first row whose bottom lies
                        // below the scroll offset is the first visible one. With rowHeight 22 and
                        // offset 50, rows 0 (bottom 22) and 1 (bottom 44) are skipped, and drawing
                        // starts at row 2 (bottom 66).
                        var position = (i + 1) * rowHeight;
                        if (topOffset.y < position)
                        {
                            //is a top area, After first item, since item is (i+1)*rowHeight 
                            isTopArea = true;
                            // A single space covering all skipped rows keeps the content as tall
                            // as if they were drawn; in the example that is 2 * 22 = 44 pixels.
                            if (i > 0) GUILayout.Space(i * rowHeight);
                        }
                    }

                    if (isTopArea)
                    {
                        //do we scrolled beyond bottom border
                        var topOffsetValue = i * rowHeight;
                        // Stops once row i starts below the visible bottom. With offset 50 and
                        // viewport height 100 the limit is 150, so row 7 (top 154) stops the loop
                        // after rows 2 to 6 are drawn.
                        if (topOffset.y + ViewPort.Value.y < topOffsetValue)
                        {
                            //yup
                            var restCount = list.Count - i;
                            if (restCount <= 0) break; //end of list
                            // Reserves the height of every undrawn row below, so the scroll range
                            // still matches the full list. For 20 rows stopped at row 7, that is
                            // 13 * 22 = 286 pixels.
                            GUILayout.Space(restCount * rowHeight);
                            break;
                        }

                        var item = list[i];
                        //draw columns
                        BGRuntimeUtility.Horizontal(() =>
                        {
                            for (var j = 0; j < columns.Count; j++) columns[j].Gui(item, contexts[j]);
                        });
                    }
                }
            }

            GUILayout.FlexibleSpace();
        }

        //header
        private void DrawHeaders()
        {
            //header
            GUILayout.BeginScrollView(new Vector2(scrollView.Position.x, 0), false, false, GUIStyle.none, GUIStyle.none,
                GUIStyle.none);
            // The enclosing scroll view takes only the body's horizontal position and draws no
            // bars or background, so headers slide sideways with the rows but never scroll
            // vertically.
            BGRuntimeUtility.Horizontal(() =>
            {
                // Arrays are reallocated only when the column count changes.
                if (rects == null || rects.Length != columns.Count) rects = new Rect[columns.Count];
                if (contexts == null || contexts.Length != columns.Count) contexts = new BGTableColumnContext[columns.Count];
                
                for (var i = 0; i < columns.Count; i++)
                {
                    var tableColumn = columns[i];
                    GUILayout.Label(tableColumn.Name, GetTableHeaderStyle(tableColumn, i),
                        BGRuntimeUtility.GetOptions(tableColumn.Width, HeaderHeight));
                    rects[i] = GUILayoutUtility.GetLastRect();
                    // Cell options pair the column width with RowHeight, so each body cell matches
                    // its header's width.
                    contexts[i] = new BGTableColumnContext {options = BGRuntimeUtility.GetOptions(tableColumn.Width, RowHeight), last=i==columns.Count-1};
                }

                //column resize 
                var mousePosition = Event.current.mousePosition;
                Rect? previousRect = null;
                for (var i = 0; i < columns.Count; i++)
                {
                    var tableColumn = columns[i];
                    if (tableColumn.SetWidth == null) continue;
                    var rect = rects[i];
                    // The hot zone is 8 pixels wide and centred on the header's right edge; for a
                    // header ending at x 200, it spans 196 to 204.
                    var line = new Rect(rect) {x = rect.xMax - 4, width = 8}; //area on the right border of the rect
                    if (line.Contains(mousePosition))
                    {
                        //show resize cursor
                        BGRuntimeUtility.DrawResizeCursor(mousePosition, BGBinaryRuntimeResources.BGResizeH.Texture);
                        if (resizingColumn == null && Event.current.type == EventType.MouseDown)
                        {
                            resizingColumn = tableColumn;
                            // Consuming the mouse down keeps other controls from also reacting to
                            // this click.
                            Event.current.Use();
                        }
                    }

                    // The left x of this rect anchors the new width.
                    if (resizingColumn == tableColumn)
                        previousRect = rect;
                }

                // A MouseUp ends the drag. Otherwise, on repaint only, the width becomes mouse x
                // minus the column's left x, and it is applied only when above 30. With the column
                // starting at 100, a mouse at 180 sets width 80, while a mouse at 120 changes
                // nothing.
                if (resizingColumn != null)
                {
                    //let's resize the column
                    //cancel
                    if (Event.current.type== EventType.MouseUp)
                        resizingColumn = null;
                    else if (BGRuntimeUtility.EventIsRepaint && previousRect != null &&
                             mousePosition.x - previousRect.Value.x > 30)
                        //accept
                        resizingColumn.SetWidth(mousePosition.x - previousRect.Value.x);
                }

                //extra button, if any
                if (OnAdd != null && rects != null && rects.Length > 0)
                {
                    // Overlays the left 22 pixels of the first header, matching ButtonAdd's fixed
                    // size.
                    var rect = new Rect(rects[0]);
                    rect.width = 22;
                    if (GUI.Button(rect, "", BGRuntimeStyle.ButtonAdd))
                        OnAdd();
                }

                //extra drawings
                OnHeaderDraw(rects);

                //dummy space
                GUILayout.Space(22);
            });

            GUILayout.EndScrollView();
        }

        protected virtual int HeaderHeight => 22;

        /// <summary>
        /// Called after resize handling and the add button, with the header rects of the current
        /// draw.
        /// </summary>
        protected virtual void OnHeaderDraw(Rect[] rects)
        {
            
        }

        protected virtual GUIStyle GetTableHeaderStyle(TableColumn tableColumn, int index)
        {
            // The final column gets CellHeader, and every other column gets CellHeaderLTB.
            return index == columns.Count - 1 ? BGRuntimeStyle.CellHeader : BGRuntimeStyle.CellHeaderLTB;
        }

        #region interface 

        /// <summary>
        /// Name is the header text, and Width feeds both the header and cell layout options. Gui
        /// draws one row's cell inside that row's horizontal group. A column with a null SetWidth
        /// cannot be resized.
        /// </summary>
        public abstract class TableColumn
        {
            public abstract string Name { get; }

            public abstract float Width { get; }

            public abstract void Gui(T item, BGTableColumnContext context);

            public Action<List<T>> Sort;

            public Action<float> SetWidth;
        }

        public class DeleteColumn : TableColumn
        {
            protected readonly Action<T> onClick;

            public override string Name => "D";
            public override float Width => 22;

            public DeleteColumn(Action<T> onClick)
            {
                this.onClick = onClick;
            }

            public override void Gui(T item, BGTableColumnContext context)
            {
                // The empty label reserves a layout slot of the column's size with the cell
                // background, and the button is then placed on that exact rect.
                GUILayout.Label("", BGRuntimeStyle.Cell, context.options);
                if (!GUI.Button(GUILayoutUtility.GetLastRect(), "", BGRuntimeStyle.ButtonDelete)) return;
                // Receives the item of the row whose button was clicked, during that same GUI
                // pass.
                onClick(item);
            }
        }

        #endregion
    }
    
    /// <summary>
    /// Per-column options and a last-column flag, rebuilt in every header pass and handed to each
    /// cell draw.
    /// </summary>
    public class BGTableColumnContext
    {
        public GUILayoutOption[] options;
        public bool last;
    }
}
