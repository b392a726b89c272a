/*
 * The editor's jobs on a table: listing and picking tables, adding, deleting, paging, sorting and
 * resizing, the add-on buttons, the file dialog, the GUI customization and a custom processor.
 */
using System;
using System.IO;
using System.Linq;
using BansheeGz.BGDatabase;
using Example;
using SimpleFileBrowser;
using UnityEngine;
using Xunit;

namespace RuntimeEditor.Tests
{
    public class TableTests
    {
        [Fact]
        public void ListsTheTablesAndShowsTheRowsOfThePickedOne()
        {
            var editor = new Driver();
            // The toolbar lists the three tables. Ann is a Heroes row, so she is not drawn until
            // that table is picked.
            Assert.True(editor.Shows("Items") && editor.Shows("Heroes") && editor.Shows("Bag"));
            Assert.False(editor.Shows("Ann"));

            editor.Do("click Heroes");
            Assert.True(editor.Shows("Ann") && editor.Shows("Bob") && editor.Shows("weapon"));
        }

        [Fact]
        public void AddsARow()
        {
            // Items starts with three rows, so the new one becomes the fourth, and its cell shows
            // the zero-based index 3.
            var editor = new Driver("click Items", "click BGButtonAdd");
            Assert.Equal(4, Driver.Meta("Items").CountEntities);
            Assert.True(editor.Shows("3"));
        }

        [Fact]
        public void DeletesTheRowOfTheClickedButton()
        {
            new Driver("click Items", "click BGButtonDelete 2");
            var items = Driver.Meta("Items");
            // Sword and Potion remain, so the middle row, Shield, is the one removed.
            Assert.Equal(new[] {"Sword", "Potion"}, items.FindEntities().Select(e => e.Name));
            // Indexes close up: Potion moves from 2 to 1.
            Assert.Equal(1, items.GetEntity(1).Index);
        }

        [Fact]
        public void PagesWithTheButtonsThePageSizeAndGo()
        {
            // Clicking the page-size field that shows 20 and typing 1 leaves one row per page, so
            // three rows make three pages.
            var editor = new Driver("click Items", "click 20", "type 1");
            Assert.True(editor.Shows("/ 3") && editor.Shows("Sword") && !editor.Shows("Shield"));

            editor.Do("click BGNext");
            Assert.True(editor.Shows("Shield") && !editor.Shows("Sword"));
            editor.Do("click BGLast");
            // On the last page, Next is drawn disabled.
            Assert.True(editor.Shows("Potion") && editor.Find("BGNext").Disabled);

            // Go opens a popup. Record 3 lies outside 0-2, so the popup stays open with its range
            // message.
            editor.Do("click Go").Enter(0, "3").Do("click Go 2");
            Assert.True(editor.Shows("Record # (0-2)"));
            // Record 1 is valid, so the popup closes and the page holding Shield is shown.
            editor.Enter(0, "1").Do("click Go 2");
            Assert.False(editor.Shows("Record # (0-2)"));
            Assert.True(editor.Shows("Shield") && editor.Shows("2"));
        }

        [Fact]
        public void SortsByAClickedHeaderAndReversesOnTheNextClick()
        {
            var editor = new Driver("click Items", "click float");
            Assert.Equal("BGHeaderAsc", editor.Find("float").Background);
            editor.Do("click float");
            Assert.Equal("BGHeaderDesc", editor.Find("float").Background);
            // Potion's row starts right at the header's bottom edge, so the descending sort puts
            // it first.
            Assert.Equal(editor.Find("name").Rect.yMax, editor.Find("Potion").Rect.y);
        }

        [Fact]
        public void ResizesAColumnByDraggingTheRightEdgeOfItsHeader()
        {
            var editor = new Driver("click Items");
            var header = editor.Find("float").Rect;
            // The drag runs from the header's right edge to 38 pixels beyond it. A width of 158
            // after the drag means the column started at 120, and the next column, int, moves
            // right by the same 38.
            editor.Do($"drag {header.xMax} 50 {header.xMax + 38} 50");
            Assert.Equal(158, editor.Find("float").Rect.width);
            Assert.Equal(header.xMax + 38, editor.Find("int").Rect.x);
        }

        [Fact]
        public void ExportAndImportReachTheAddOn()
        {
            // The add-on reports on the console, so output is captured here. The finally block
            // restores it even when the driver throws, so later tests do not write into this log.
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                new Driver("click Export", "click Import");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Export was asked", log.ToString());
            Assert.Contains("Import was asked", log.ToString());
        }

        /// <summary>
        /// The OnGUI method draws the file browser's load button in a fixed area of its own, and
        /// only while the integration is enabled.
        /// </summary>
        private class FileDialogCaller : MonoBehaviour
        {
            private void OnGUI()
            {
                GUILayout.BeginArea(new Rect(0, 1000, 200, 40));
                if (IntegrationSimpleFileBrowser.Enabled) IntegrationSimpleFileBrowser.LoadDialog();
                GUILayout.EndArea();
            }
        }

        [Fact]
        public void TheFileDialogSetsThePathOnPickAndOnlyEnablesTheEditorOnCancel()
        {
            // The folder holds an empty db.bin for the dialog to list, while the starting path
            // names a file that is never created.
            var folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "db.bin"), "");
            BGRuntimeEntityToolSaveLoadA.Path = Path.Combine(folder, "old.bin");
            var editor = new Driver();
            new GameObject("caller").AddComponent<FileDialogCaller>();
            // This repaint draws the caller's button, so the next click can find it.
            Host.Repaint();

            editor.Do("click Choose a file");
            // While the dialog is open, the editor is disabled, and the dialog shows the current
            // path.
            Assert.True(BGRuntimeDatabaseEditor.Disabled && editor.Find("Items").Disabled);
            Assert.Equal(Path.Combine(folder, "old.bin"), editor.Find(Path.Combine(folder, "old.bin")).Text);
            editor.Do("click Cancel");
            Assert.False(BGRuntimeDatabaseEditor.Disabled);
            Assert.Equal(Path.Combine(folder, "old.bin"), BGRuntimeEntityToolSaveLoadA.Path);
            // Cancel re-enables the editor and removes the browser object, leaving the path
            // unchanged.
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(FileBrowser)));

            editor.Do("click Choose a file", "click db.bin", "click Load");
            Assert.False(BGRuntimeDatabaseEditor.Disabled || editor.Find("Items").Disabled);
            Assert.Equal(Path.Combine(folder, "db.bin"), BGRuntimeEntityToolSaveLoadA.Path);
        }

        [Fact]
        public void TheCustomizationEnlargesTheFontsOfCellsPopupsAndTheToolbar()
        {
            var editor = new Driver("click Heroes");
            var toolbar = editor.Find("Heroes").Rect.width;
            // Clicking the cell opens its popup, so popup text is drawn too.
            editor.ClickCell("weapon", 0);
            var settings = editor.Editor.guiCustomization;
            // The chained assignment gives all three settings 10 extra points.
            settings.cellFontSizeExtra = settings.popupFontSizeExtra = settings.tableToolbarFontSizeExtra = 10;
            // The new sizes take effect on this repaint, without another command.
            Host.Repaint();

            Assert.True(editor.Find("Heroes").Rect.width > toolbar);
            Assert.Equal(32, editor.Find("Ann").Rect.height);
            Assert.Equal(32, editor.Find("Sword").Rect.height);
        }

        [Fact]
        public void ACustomProcessorDrawsTheCellsItTakesOver()
        {
            // The static pre-processor takes over only the cells of the field named string.
            // Returning true tells the table it has drawn the cell itself.
            BGRuntimeEntitiesTableCustomProcessor.PreProcessor = context =>
            {
                if (context.field.Name != "string") return false;
                GUILayout.Label("custom", context.styles[0], context.options);
                return true;
            };
            try
            {
                var editor = new Driver("click Items");
                // Items has three rows, so three custom labels are drawn, one in the string
                // column.
                Assert.Equal(3, StandInEngine.LastRepaint.Count(c => c.Text == "custom"));
                Assert.Equal(editor.Find("string").Rect.x, editor.Find("custom").Rect.x);
                Assert.Equal("label", editor.Find("custom").Kind);
            }
            finally
            {
                // The processor is static, so it is cleared even on failure to keep it out of
                // later tests.
                BGRuntimeEntitiesTableCustomProcessor.PreProcessor = null;
            }
        }
    }
}
