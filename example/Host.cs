/*
 * The host's input and output: a command a line, sent through the engine stand-in as mouse and
 * keyboard events, each ending with a Repaint. "screen" prints what the last Repaint drew.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Every handled command except "screen" ends with a Repaint, so StandInEngine.LastRepaint
    /// always reflects the state after the last input.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Printed as help whenever the first word is unknown or its arguments do not fit.
        /// </summary>
        public const string Commands = "screen | click X Y | click TEXT [N] | drag X1 Y1 X2 Y2 | type TEXT | key NAME";

        private readonly TextWriter output;

        public Host(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// The first word picks the command and the rest is its argument. For example, "click 10
        /// 20" yields the numbers [10, 20] and clicks that point, while "click OK" yields [null]
        /// and looks up a control drawn as "OK".
        /// </summary>
        public void Execute(string line)
        {
            var command = line.Trim();
            // Blank lines send nothing, not even a Repaint.
            if (command.Length == 0) return;
            var space = command.IndexOf(' ');
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            // Parsing uses the invariant culture, so "1.5" parses the same on every machine. A
            // word that is not a number becomes null, which keeps numbers the same length as the
            // words.
            var numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : (float?) null).ToArray();
            switch (space < 0 ? command : command.Substring(0, space))
            {
                case "screen":
                    // Only prints and returns, so listing the screen sends no event and does not
                    // redraw.
                    foreach (var control in StandInEngine.LastRepaint) output.WriteLine(Describe(control));
                    return;
                case "click":
                    // Coordinates are used only when there are exactly two words and both parse.
                    // Anything else, such as "click Export 2", is treated as text.
                    var point = numbers.Length == 2 && numbers.All(n => n.HasValue) ? new Vector2(numbers[0].Value, numbers[1].Value) : Find(rest);
                    // Find has already printed why, and nothing is sent.
                    if (point == null) return;
                    Mouse(EventType.MouseDown, point.Value);
                    Mouse(EventType.MouseUp, point.Value);
                    break;
                // Without exactly four numbers, the case fails and falls through to the help text.
                case "drag" when numbers.Length == 4 && numbers.All(n => n.HasValue):
                    Mouse(EventType.MouseDown, new Vector2(numbers[0].Value, numbers[1].Value));
                    // A Repaint follows each of the first two events, so each drag step is drawn
                    // before the next one arrives.
                    Repaint();
                    Mouse(EventType.MouseDrag, new Vector2(numbers[2].Value, numbers[3].Value));
                    Repaint();
                    Mouse(EventType.MouseUp, new Vector2(numbers[2].Value, numbers[3].Value));
                    break;
                case "type":
                    // One KeyDown per character, carrying the character and no key code.
                    foreach (var character in rest) StandInEngine.Send(new Event {type = EventType.KeyDown, character = character});
                    break;
                // The name is matched case-insensitively, so "key return" sends KeyCode.Return. An
                // unknown name falls through to the help text.
                case "key" when Enum.TryParse(rest, true, out KeyCode keyCode):
                    StandInEngine.Send(new Event {type = EventType.KeyDown, keyCode = keyCode});
                    break;
                default:
                    // Returns early, so a bad command causes no Repaint.
                    output.WriteLine("Commands: " + Commands);
                    return;
            }

            Repaint();
        }

        /// <summary>
        /// One line per control, for example: Button 0 0 80 20 "Items", followed by the background
        /// name when there is one and "disabled" when the control is disabled.
        /// </summary>
        private static string Describe(DrawnControl control)
        {
            var rect = control.Rect;
            return $"{control.Kind} {rect.x} {rect.y} {rect.width} {rect.height} \"{control.Text}\""
                   + (control.Background == null ? "" : " " + control.Background) + (control.Disabled ? " disabled" : "");
        }

        /// <summary>
        /// The middle of the Nth control (the first by default) drawn with this text, or failing
        /// that with a background of this name.
        /// </summary>
        private Vector2? Find(string target)
        {
            // The count starts at 1. It is replaced only when the last word is read as an index.
            var nth = 1;
            var words = target.Split(' ');
            // A trailing number counts as an index only when the whole text matches nothing, so a
            // control actually drawn as "Slot 2" is still found whole. If the parse fails, nth
            // becomes 0, and Skip(-1) skips nothing, so the first match is taken.
            if (!Drawn(target).Any() && words.Length > 1 && int.TryParse(words[words.Length - 1], out nth))
            {
                target = string.Join(" ", words.Take(words.Length - 1));
            }

            // With "Export 2", this skips one match and takes the second.
            var found = Drawn(target).Skip(nth - 1).FirstOrDefault();
            if (found == null)
            {
                output.WriteLine($"Nothing drawn as \"{target}\"");
                return null;
            }

            // Clicks land at the centre of the control's rectangle.
            return found.Rect.center;
        }

        /// <summary>
        /// Controls whose text matches come first, then controls whose background matches. The
        /// inequality keeps a control that matches both from being listed twice.
        /// </summary>
        private static IEnumerable<DrawnControl> Drawn(string target)
        {
            return StandInEngine.LastRepaint.Where(control => control.Text == target)
                .Concat(StandInEngine.LastRepaint.Where(control => control.Text != target && control.Background == target));
        }

        /// <summary>
        /// Sends only a type and a position, with no button or key data.
        /// </summary>
        private static void Mouse(EventType type, Vector2 position) => StandInEngine.Send(new Event {type = type, mousePosition = position});

        /// <summary>Sends a Repaint, whose drawing "screen" prints.</summary>
        public static void Repaint() => StandInEngine.Send(new Event {type = EventType.Repaint});
    }
}
