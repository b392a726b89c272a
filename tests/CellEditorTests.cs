/*
 * Each cell editor family, opened from its cell in the running editor, stores what was typed or
 * picked; text that does not parse leaves the cell as it was.
 */
using System.Collections.Generic;
using System.Linq;
using BansheeGz.BGDatabase;
using Example;
using UnityEngine;
using Xunit;

namespace RuntimeEditor.Tests
{
    public class CellEditorTests
    {
        /// <summary>
        /// Each helper returns the named field of the Items or Heroes table, cast to the field
        /// class that the assertion reads values through.
        /// </summary>
        private static T Items<T>(string field) where T : BGField => Driver.Field<T>("Items", field);
        private static T Heroes<T>(string field) where T : BGField => Driver.Field<T>("Heroes", field);

        [Fact]
        public void TheBoolToggleFlipsTheValue()
        {
            // Row 1 is clicked, and the check below expects the drawn toggle in the bool column on
            // the row whose name label is Shield.
            var editor = new Driver("click Items").ClickCell("bool", 1);
            Assert.True(Items<BGFieldBool>("bool")[1]);
            Assert.Contains(StandInEngine.LastRepaint, c => c.Kind == "toggle-on" && c.Rect.x == editor.Find("bool").Rect.x && c.Rect.y == editor.Find("Shield").Rect.y);
        }

        [Fact]
        public void TheNumberPopupStoresParsedTextAndKeepsTheValueOtherwise()
        {
            var editor = new Driver("click Items").ClickCell("decimal", 0).Do("type 12.5", "click OK");
            Assert.Equal(12.5m, Items<BGFieldDecimal>("decimal")[0]);

            // The text "x" does not parse as an int, so the cell keeps its value of 0. The missing
            // OK afterwards shows that the popup closed anyway.
            editor.ClickCell("int", 0).Do("type x", "click OK");
            Assert.Equal(0, Items<BGFieldInt>("int")[0]);
            Assert.False(editor.Shows("OK"));
        }

        [Fact]
        public void TheStringCellAndTheTextPopupTakeTypedText()
        {
            // The string cell takes typing with no OK step: the value is stored as soon as the
            // text is typed.
            var editor = new Driver("click Items").ClickCell("string", 0).Do("type hi");
            Assert.Equal("hi", Items<BGFieldString>("string")[0]);

            editor.ClickCell("text", 0);
            // The text area is found among the last Repaint's controls by its kind, and it is
            // clicked at its centre before "a b" is typed into it.
            var area = StandInEngine.LastRepaint.Single(c => c.Kind == "textarea").Rect;
            editor.Do($"click {area.center.x} {area.center.y}", "type a b", "click Close");
            Assert.Equal("a b", Items<BGFieldText>("text")[0]);
        }

        [Fact]
        public void ANullableCellIsCreatedEditedAndRemoved()
        {
            // The first click on the empty nullable cell creates a value of 0. Below, the same
            // cell clicked with a third argument of 40 opens the number editor, and with 5 it
            // removes the value, after which the cell's first button reads "create".
            var editor = new Driver("click Items").ClickCell("int?", 0);
            var field = Items<BGFieldIntNullable>("int?");
            Assert.Equal(0, field[0]);

            editor.ClickCell("int?", 0, 40).Do("type 7", "click OK");
            Assert.Equal(7, field[0]);
            editor.ClickCell("int?", 0, 5);
            Assert.Null(field[0]);
            Assert.Equal("create", StandInEngine.LastRepaint.First(c => c.Rect.x == editor.Find("int?").Rect.x && c.Kind == "button").Text);
        }

        [Fact]
        public void TheVectorQuaternionColourAndBoundsPopupsStoreOnlyWhenEveryBoxParses()
        {
            // Box 1 is y: the vector starts at (0, 0, 0) and becomes (0, 2, 0).
            var editor = new Driver("click Items").ClickCell("vector3", 0).Enter(1, "2").Do("click OK");
            Assert.Equal(new Vector3(0, 2, 0), Items<BGFieldVector3>("vector3")[0]);
            // Box 0 gets "1", but box 2 gets "z", which does not parse. The whole store is
            // dropped, so x stays 0 rather than becoming 1.
            editor.ClickCell("vector3", 0).Enter(0, "1").Enter(2, "z").Do("click OK");
            Assert.Equal(new Vector3(0, 2, 0), Items<BGFieldVector3>("vector3")[0]);

            // Box 3 is w, and boxes 0 and 3 of the colour are r and a, which gives (1, 0, 0, 1).
            // The swatch is checked by its drawn text ending in the colour's own ToString.
            editor.ClickCell("quaternion", 0).Enter(3, "1").Do("click OK");
            Assert.Equal(new Quaternion(0, 0, 0, 1), Items<BGFieldQuaternion>("quaternion")[0]);

            editor.ClickCell("color", 0).Enter(0, "1").Enter(3, "1").Do("click OK");
            Assert.Equal(new Color(1, 0, 0, 1), Items<BGFieldColor>("color")[0]);
            Assert.Contains(StandInEngine.LastRepaint, c => c.Kind == "texture" && c.Text.EndsWith(new Color(1, 0, 0, 1).ToString()));

            var bounds = Items<BGFieldBounds>("bounds");
            // Centre (1, 1, 1) and size (2, 4, 6). Pressing OK with no edits keeps the size
            // unchanged. Box 3 is the size's x, so entering 8 gives size (8, 4, 6) and leaves the
            // centre as it was.
            bounds[0] = new Bounds(new Vector3(1, 1, 1), new Vector3(2, 4, 6));
            editor.ClickCell("bounds", 0).Do("click OK");
            Assert.Equal(new Vector3(2, 4, 6), bounds[0].size);
            editor.ClickCell("bounds", 0).Enter(3, "8").Do("click OK");
            Assert.Equal(new Bounds(new Vector3(1, 1, 1), new Vector3(8, 4, 6)), bounds[0]);
        }

        [Fact]
        public void TheEnumPopupStoresThePickedValue()
        {
            new Driver("click Items").ClickCell("enumByte", 0).Do("click Large");
            Assert.Equal(Size.Large, Items<BGFieldEnumByte>("enumByte")[0]);
        }

        [Fact]
        public void TheEnumListTogglesAddAndRemoveValues()
        {
            var editor = new Driver("click Items").ClickCell("enumList", 0);
            // Only enabled toggles are collected. Clicking toggle 0 twice adds and then removes
            // its value, so only toggle 2's value, Magic, remains.
            var toggles = StandInEngine.LastRepaint.Where(c => c.Kind == "toggle" && !c.Disabled).Select(c => c.Rect.center).ToList();
            editor.Do($"click {toggles[0].x} {toggles[0].y}", $"click {toggles[2].x} {toggles[2].y}", $"click {toggles[0].x} {toggles[0].y}", "click Close");
            Assert.Equal(new List<System.Enum> {Kind.Magic}, Items<BGFieldEnumList>("enumList")[0]);
            Assert.True(editor.Shows("Magic"));
        }

        [Fact]
        public void TheListPopupsAddAndDeleteItems()
        {
            // The first Add stores 2.5 and the second stores 7, in that order. The delete click
            // below removes the 2.5, leaving [7].
            var editor = new Driver("click Items").ClickCell("doubles", 0).Enter(0, "2.5").Do("click Add").Enter(0, "7").Do("click Add");
            Assert.Equal(new List<double> {2.5, 7}, Items<BGFieldListDouble>("doubles")[0]);
            editor.Do("click BGButtonDelete 4", "click Close");
            Assert.Equal(new List<double> {7}, Items<BGFieldListDouble>("doubles")[0]);

            editor.ClickCell("vector2s", 0).Enter(0, "1").Enter(1, "2").Do("click Add", "click Close");
            Assert.Equal(new List<Vector2> {new Vector2(1, 2)}, Items<BGFieldListVector2>("vector2s")[0]);
        }

        [Fact]
        public void TheRelationPopupStoresTheClickedRow()
        {
            // After the pick, the cell reads "Shield #1".
            var editor = new Driver("click Heroes").ClickCell("weapon", 0).Do("click Shield");
            Assert.Equal("Shield", Heroes<BGFieldRelationSingle>("weapon")[0].Name);
            Assert.True(editor.Shows("Shield #1"));
        }

        [Fact]
        public void TheMultipleRelationPopupTogglesRowsAndShowsOnlyTheIncludedOnes()
        {
            // The rows at 0 and 2 are included, and "[2/3]" counts them out of three. Under "Only
            // included", Shield is not shown, so it is not one of them. Clicking row 0's S again
            // removes that row's item, leaving only Potion.
            var editor = new Driver("click Heroes").ClickCell("items", 0).ClickCell("S", 0).ClickCell("S", 2).Do("click Only included");
            Assert.True(editor.Shows("[2/3]") && !editor.Shows("Shield"));
            editor.ClickCell("S", 0).Do("click Close");
            Assert.Equal(new[] {"Potion"}, Heroes<BGFieldRelationMultiple>("items")[0].Select(e => e.Name));
        }

        [Fact]
        public void TheManyRelationsPopupsPickAMetaAndThenRows()
        {
            // A meta is picked first and then one of its rows.
            new Driver("click Heroes").ClickCell("friendOrItem", 0).Do("click Heroes 3", "click Bob 2");
            Assert.Equal("Bob", Heroes<BGFieldManyRelationsSingle>("friendOrItem")[0].Name);

            // The Items row is picked first, then "<< Back" returns to the meta list and the
            // Heroes row is added. The stored order follows the picks, Sword then Ann, and the
            // cell reads "2 objects".
            var editor = new Driver("click Heroes").ClickCell("friendsOrItems", 1).Do("click Items 2").ClickCell("S", 0)
                .Do("click << Back", "click Heroes 3").ClickCell("S", 0).Do("click Close");
            Assert.Equal(new[] {"Sword", "Ann"}, Heroes<BGFieldManyRelationsMultiple>("friendsOrItems")[1].Select(e => e.Name));
            Assert.True(editor.Shows("2 objects"));
        }

        [Fact]
        public void TheNestedTableAddsARowToItsOwnerAndGoesBack()
        {
            // The nested table shows only the rows owned by hero 1 (slot2, not slot1) and hides
            // the Heroes table itself.
            var editor = new Driver("click Heroes").ClickCell("bag", 1);
            Assert.True(editor.Shows("slot2") && !editor.Shows("slot1") && !editor.Shows("Ann"));
            // Adding a row and going back returns to Heroes, where hero 1's bag now holds 2 rows.
            editor.Do("click BGButtonAdd", "click << Heroes");
            Assert.True(editor.Shows("Ann") && editor.Shows("2 objects"));
            Assert.Equal(2, Heroes<BGFieldNested>("bag")[1].Count);
        }

        /// <summary>
        /// A field type of its own, so the editor has no manager for it, though it stores ints like
        /// its base.
        /// </summary>
        private class UnmanagedIntField : BGFieldInt
        {
            public UnmanagedIntField(BGMetaEntity meta, string name) : base(meta, name) { }
        }

        [Fact]
        public void AFieldTypeWithNoManagerGetsAReadOnlyCell()
        {
            var editor = new Driver();
            // The field is added to Items after the Driver is made but before Items is opened,
            // with 5 in row 0.
            new UnmanagedIntField(Driver.Meta("Items"), "unmanaged")[0] = 5;
            editor.Do("click Items").ClickCell("unmanaged", 0);
            // The cell is drawn as a plain label, and clicking it opens no popup with OK or Close.
            var cell = editor.Find("5");
            Assert.Equal("label", cell.Kind);
            Assert.False(editor.Shows("OK") || editor.Shows("Close"));
        }
    }
}
