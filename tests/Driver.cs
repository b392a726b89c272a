/*
 * Drives the editor as the start joins it: Program.Start places it in the engine stand-in's scene
 * over the example database, and the commands go through the start's Host.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using BansheeGz.BGDatabase;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RuntimeEditor.Tests
{
    public class Driver
    {
        private readonly StringWriter output = new StringWriter();
        private readonly Host host;
        public readonly BGRuntimeDatabaseEditor Editor;

        public Driver(params string[] commands)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Editor = Program.Start();
            host = new Host(output);
            Do(commands);
        }

        public Driver Do(params string[] commands)
        {
            foreach (var command in commands) host.Execute(command);
            Assert.DoesNotContain("Nothing drawn", output.ToString());
            return this;
        }

        public static BGMetaEntity Meta(string name)
        {
            BGMetaEntity found = null;
            BGRepo.I.ForEachMeta(meta => found = meta.Name == name ? meta : found);
            return found;
        }

        public static T Field<T>(string meta, string name) where T : BGField
        {
            BGField found = null;
            Meta(meta).ForEachField(field => found = field.Name == name ? field : found);
            return (T) found;
        }

        public DrawnControl Find(string text, int nth = 1) => StandInEngine.LastRepaint.Where(c => c.Text == text).ElementAt(nth - 1);

        public bool Shows(string text) => StandInEngine.LastRepaint.Any(c => c.Text == text && !c.Disabled);

        /// <summary>Clicks the cell of a column in a row, dx pixels from its left, or in its middle.</summary>
        public Driver ClickCell(string column, int row, float dx = -1)
        {
            var header = StandInEngine.LastRepaint.First(c => c.Text == column && c.Background.StartsWith("BGHeader")).Rect;
            return Do($"click {header.x + (dx < 0 ? header.width / 2 : dx)} {header.yMax + row * 22 + 11}");
        }

        /// <summary>Types into the Nth text box of the open popup, replacing its text.</summary>
        public Driver Enter(int box, string text)
        {
            var rect = StandInEngine.LastRepaint.Where(c => c.Kind == "textfield" && !c.Disabled && c.Background.StartsWith("EditorTextField")).ElementAt(box).Rect;
            return Do($"click {rect.center.x} {rect.center.y}", "type " + text);
        }
    }
}
