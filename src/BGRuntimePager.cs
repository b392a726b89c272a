/*
 * Cuts a sorted entity list down to one page of rows and draws an IMGUI toolbar for moving between
 * pages. Filter gets the full list, stores its size in count, and removes every row outside the
 * current page in place. Gui then reads count and the unfiltered total from totalProvider to draw
 * the page number, page count, row counts, the page-size field and the navigation buttons. Page
 * size lives outside this class and is reached through the SizeGetter/SizeSetter delegates, with
 * 20 as the fallback. Every page or size change raises OnChange so the owner can run the filter
 * again; navigation clicks also end the current GUI pass.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    /// <summary>
    /// Acts as an entity filter whose result is the visible page, and also as its own toolbar
    /// widget.
    /// </summary>
    public class BGRuntimePager : BGRuntimeEntityFilterI
    {
        /// <summary>
        /// Used when no size getter is set or the getter returns zero or less.
        /// </summary>
        public const int DefaultPageSize = 20;
        
        /// <summary>
        /// Gives the unfiltered row total, which Gui compares with count to show filtered versus
        /// total rows.
        /// </summary>
        private readonly Func<int> totalProvider;

        /// <summary>
        /// Row count from the last Filter call; Gui lowers it to the total when the total has
        /// shrunk since then.
        /// </summary>
        private int count;
        /// <summary>
        /// Raised through FireEvent after the page or page size changes, including a jump from the
        /// Go popup.
        /// </summary>
        [PublicAPI]
        public event Action OnChange;
        /// <summary>
        /// Zero-based page index; the navigation buttons write this field directly and raise the
        /// event through Refresh instead of the Page setter.
        /// </summary>
        private int page;

        /// <summary>
        /// Either delegate being null makes the page size read-only text in Gui.
        /// </summary>
        public Func<int> SizeGetter;
        public Action<int> SizeSetter;
        
        private GUIContent pageContent;

        /// <summary>
        /// Filter trims the list by position, so the list must already be in display order.
        /// </summary>
        public bool RequireSortedList => true;

        /// <summary>
        /// Setting Page fires OnChange every time, even when the value is the same.
        /// </summary>
        public int Page
        {
            get => page;
            set
            {
                page = value;
                FireEvent();
            }
        }

        /// <summary>
        /// Getter example: a getter returning 0 gives 20, and one returning 50 gives 50. The setter
        /// clamps to at least 1 and does nothing when no setter is set.
        /// </summary>
        private int PageSize
        {
            get
            {

                  if (SizeGetter == null) return DefaultPageSize;
                  var value = SizeGetter();
                  return value > 0 ? value : DefaultPageSize;
            }
            set
            {
                if (SizeSetter == null) return;
                SizeSetter(Mathf.Max(1, value));
            }
        }

        public BGGUICustomization guiCustomization;
        
        /// <summary>
        /// The provider may be null; the row counter then shows only count and never turns red.
        /// </summary>
        public BGRuntimePager(Func<int> totalProvider)
        {
            this.totalProvider = totalProvider;
            pageContent = new GUIContent("Page:", "Pagination widget. Current page/Total pages, [Filtered rows (if any)/Total rows], rows per page.");
        }

        /// <summary>
        /// A null list is ignored and leaves count as it was. Example: 45 rows, size 20, page 1
        /// gives start 20 and end 40, so indices 44..40 and then 19..0 are removed, leaving 20
        /// rows.
        /// </summary>
        public void Filter(List<BGEntity> entities)
        {
            
            if (entities == null) return;
            count = entities.Count;
            
            var pageSize = PageSize;
            // A page that starts at or past the end is moved back to the last page; for example, 45
            // rows and page 5 give page 2, start 40 and end 45, and 40 rows give page 1.
            if (pageSize * page >= count) page = Mathf.Max(0, count - 1) / pageSize;
            var start = page * pageSize;
            var end = start + pageSize > count ? count : start + pageSize;
            // Rows after the page go first, removed from the back, so the lower indices used by
            // the second loop stay valid.
            for (var i = count - 1; i >= end; i--) entities.RemoveAt(i);
            for (var i = start - 1; i >= 0; i--) entities.RemoveAt(i);

        }
        
        
        /// <summary>
        /// Wraps the text in a GUIContent and forwards it to the GUIContent overload with the same
        /// style.
        /// </summary>
        private  void Label(string message, GUIStyle style = null, params GUILayoutOption[] options)
        {
            Label(new GUIContent(message),style);
        }

        private  void Label(GUIContent message, GUIStyle style = null, params GUILayoutOption[] options)
        {
            style = style ?? BGRuntimeStyle.Editor_label;
            // With no customization or no extra font size the base style is used; otherwise the
            // customization supplies a toolbar variant of it.
            if (guiCustomization == null || guiCustomization.tableToolbarFontSizeExtra == 0)
            {
                GUILayout.Label(message, style, options);
            }
            else
            {
                var styleExtra = guiCustomization.GetToolbarStyle(style);
                GUILayout.Label(message, styleExtra, options);
            }
        }

        private  string TextField(string value, GUIStyle style = null, params GUILayoutOption[] options)
        {
            style = style ?? BGRuntimeStyle.Editor_textField;
            if (guiCustomization == null || guiCustomization.tableToolbarFontSizeExtra == 0) return GUILayout.TextField (value, style, options);
            var styleExtra = guiCustomization.GetToolbarStyle(style);
            return GUILayout.TextField(value, styleExtra, options);
        }

        private  bool Button(string value, params GUILayoutOption[] options)
        {
            var style = BGRuntimeStyle.Button;
            if (guiCustomization == null || guiCustomization.tableToolbarFontSizeExtra == 0) return GUILayout.Button(value, style, options);
            var styleExtra = guiCustomization.GetToolbarStyle(style);
            return GUILayout.Button(value, styleExtra, options);
        }


        /// <summary>
        /// Draws the toolbar from the count left by the last Filter, so Filter must have run on the
        /// same data for the numbers to match.
        /// </summary>
        public void Gui()
        {
            if (totalProvider != null && count > totalProvider()) count = totalProvider();
            // Example: 45 rows with size 20 gives 3 pages; 0 rows gives 0 pages, which is shown as
            // "/ 1".
            var countOfPages = (int) Mathf.Ceil((float) count / PageSize);
            // Goes through the Page setter, so clamping the page also fires OnChange.
            if (Page + 1 > countOfPages && countOfPages > 0) Page = countOfPages - 1;


            Label(pageContent);
            Label("" + (page + 1));
            // This style is only used to measure the page-count label so that its width fits its
            // text.
            var style = guiCustomization == null ? BGRuntimeStyle.Editor_label : guiCustomization.GetToolbarStyle(BGRuntimeStyle.Editor_label);
            var content = new GUIContent("/ " + (countOfPages == 0 ? 1 : countOfPages),"Number of pages");
            var width = style.CalcSize(content).x;
            Label(content, style, GUILayout.Width(width));

            // The row counter turns red when count differs from the total, that is, when rows are
            // filtered out.
            var countStyle = !(totalProvider != null && totalProvider() != count) ? BGRuntimeStyle.Editor_label : new GUIStyle(BGRuntimeStyle.Editor_label){normal = {textColor = Color.red}};
            if (guiCustomization != null) countStyle = guiCustomization.GetToolbarStyle(countStyle);
            
            // Shows "[12/45]" when 12 of 45 rows remain and "[45]" otherwise.
            content = new GUIContent("["+(totalProvider != null && totalProvider()!=count ? count+"/"+totalProvider() : ""+count) + "]","Total number of rows");
            width = countStyle.CalcSize(content).x;
            Label(content, countStyle, GUILayout.Width(width));


            if (SizeGetter == null || SizeSetter == null)
            {
                Label("" + PageSize);
            }
            else
            {
                var size = TextField("" + PageSize, BGRuntimeStyle.Editor_textField, GUILayout.Width(40));
                // A new size is applied only when the text parses and differs from what is shown;
                // the setter turns 0 or less into 1. ExitGUI ends this pass because the layout
                // below is out of date.
                if (!string.Equals(size, "" + PageSize) && int.TryParse(size, out var pageSize))
                {
                    PageSize = pageSize;
                    FireEvent();
                    GUIUtility.ExitGUI();
                }                
            }


            
            style = guiCustomization == null ? BGRuntimeStyle.Button : guiCustomization.GetToolbarStyle(BGRuntimeStyle.Button);
            // The icon buttons are 28 wide, with their height matched to a text button in the
            // current style.
            var options = new []{GUILayout.Width(28), GUILayout.Height(style.CalcSize(new GUIContent(">>")).y)};
            // First and Previous are disabled on page 0; Next and Last are disabled on the last
            // page.
            using (BGUsingRuntime.DisableGUI(page == 0))
                if (GUILayout.Button(BGBinaryRuntimeResources.BGFirst.Texture, BGRuntimeStyle.Button, options))
                {
                    page = 0;
                    Refresh();
                }

            using (BGUsingRuntime.DisableGUI(page == 0))
                if (GUILayout.Button(BGBinaryRuntimeResources.BGPrevious.Texture, BGRuntimeStyle.Button, options))
                {
                    page--;
                    Refresh();
                }

            using (BGUsingRuntime.DisableGUI(page + 1 >= countOfPages))
                if (GUILayout.Button(BGBinaryRuntimeResources.BGNext.Texture, BGRuntimeStyle.Button, options))
                {
                    page++;
                    Refresh();
                }

            using (BGUsingRuntime.DisableGUI(page + 1 >= countOfPages))
                if (GUILayout.Button(BGBinaryRuntimeResources.BGLast.Texture, BGRuntimeStyle.Button, options))
                {
                    page = countOfPages - 1;
                    Refresh();
                }
            // Opens a popup whose callback runs every frame and closes the popup when it returns
            // true.
            if (Button("Go", GUILayout.Width(style.CalcSize(new GUIContent("Go")).x)))
            {
                // Captured by the callback, so the typed text persists across popup frames.
                var rowsNumberStr = "";
                BGRuntimeDatabaseEditor.Popup(300,40,"Go to record #",()=>
                    {
                        var exit = false;
                        BGRuntimeUtility.Horizontal(()=>
                        {
                            GUILayout.Label("Record # (0-"+(count-1)+")",guiCustomization == null ? BGRuntimeStyle.Editor_label : guiCustomization.GetToolbarStyle(BGRuntimeStyle.Editor_label));
                            rowsNumberStr = GUILayout.TextField(rowsNumberStr,guiCustomization == null ? BGRuntimeStyle.Editor_textField : guiCustomization.GetToolbarStyle(BGRuntimeStyle.Editor_textField));
                            // The record number is a position among the filtered rows,
                            // accepted only in 0..count-1.
                            if (Button("Go",GUILayout.Width(40)) && int.TryParse(rowsNumberStr, out var number) && number >= 0 && number < count)
                            {
                                // Integer division; for example, record 45 with size 20
                                // gives page 2.
                                page = number / PageSize;
                                BGRuntimeUtility.ResetHotControl();
                                FireEvent();
                                exit = true;
                            }
                        });
                        return exit;
                    }
                    );
            }
        }

        /// <summary>
        /// Clears the active control, tells listeners, then ExitGUI throws Unity's ExitGUIException
        /// to stop the rest of the pass.
        /// </summary>
        private void Refresh()
        {
            BGRuntimeUtility.ResetHotControl();
            FireEvent();
            GUIUtility.ExitGUI();
        }


        private void FireEvent()
        {
            OnChange?.Invoke();
        }

    }
}
