/*
 * Edits plain Vector2, Vector3, Vector4, Quaternion and Color cells. The cell is a button (for a
 * colour, a swatch) that opens a popup laid out like the Bounds popup: one labelled text field per
 * component on one row. The value is written only when OK is pressed and every component parses.
 * Each Popup is public and static and takes a setter, so the nullable managers reuse it.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeFieldManagerComponentsA<T> : BGRuntimeFieldManagerWithButton<T> where T : BGField
    {
        /// <summary>
        /// One row of labelled fields, filled with the values as text; setter gets the parsed
        /// values, and is not called when any of them does not parse.
        /// </summary>
        protected static void Popup(string[] labels, float[] values, Action<float[]> setter, BGFieldCellContext context)
        {
            var texts = Array.ConvertAll(values, v => $"{v}");
            BGRuntimeDatabaseEditor.Popup(400, 40, "Set value", () =>
                {
                    var controlStyle = context.DefaultPopupControlStyle;
                    var labelStyle = context.DefaultPopupLabelStyle;
                    BGRuntimeUtility.Horizontal(() =>
                    {
                        for (var i = 0; i < labels.Length; i++)
                        {
                            Label(labels[i], labelStyle);
                            TextField(ref texts[i], controlStyle);
                        }
                    });
                    return false;
                }
                , () =>
                {
                    var parsed = new float[texts.Length];
                    for (var i = 0; i < texts.Length; i++)
                        if (!float.TryParse(texts[i], out parsed[i])) return;
                    setter(parsed);
                });
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector2))]
    public class BGRuntimeFieldManagerVector2 : BGRuntimeFieldManagerComponentsA<BGFieldVector2>
    {
        protected override void OnClick(BGFieldVector2 field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], v => field[entityIndex] = v, cellContext);
        }

        public static void Popup(Vector2 val, Action<Vector2> setter, BGFieldCellContext context)
        {
            Popup(new[] {"x", "y"}, new[] {val.x, val.y}, v => setter(new Vector2(v[0], v[1])), context);
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector3))]
    public class BGRuntimeFieldManagerVector3 : BGRuntimeFieldManagerComponentsA<BGFieldVector3>
    {
        protected override void OnClick(BGFieldVector3 field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], v => field[entityIndex] = v, cellContext);
        }

        public static void Popup(Vector3 val, Action<Vector3> setter, BGFieldCellContext context)
        {
            Popup(new[] {"x", "y", "z"}, new[] {val.x, val.y, val.z}, v => setter(new Vector3(v[0], v[1], v[2])), context);
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldVector4))]
    public class BGRuntimeFieldManagerVector4 : BGRuntimeFieldManagerComponentsA<BGFieldVector4>
    {
        protected override void OnClick(BGFieldVector4 field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], v => field[entityIndex] = v, cellContext);
        }

        public static void Popup(Vector4 val, Action<Vector4> setter, BGFieldCellContext context)
        {
            Popup(new[] {"x", "y", "z", "w"}, new[] {val.x, val.y, val.z, val.w}, v => setter(new Vector4(v[0], v[1], v[2], v[3])), context);
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldQuaternion))]
    public class BGRuntimeFieldManagerQuaternion : BGRuntimeFieldManagerComponentsA<BGFieldQuaternion>
    {
        protected override void OnClick(BGFieldQuaternion field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], v => field[entityIndex] = v, cellContext);
        }

        public static void Popup(Quaternion val, Action<Quaternion> setter, BGFieldCellContext context)
        {
            Popup(new[] {"x", "y", "z", "w"}, new[] {val.x, val.y, val.z, val.w}, v => setter(new Quaternion(v[0], v[1], v[2], v[3])), context);
        }
    }

    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldColor))]
    public class BGRuntimeFieldManagerColor : BGRuntimeFieldManagerComponentsA<BGFieldColor>
    {
        /// <summary>
        /// The cell is the colour's swatch.
        /// </summary>
        protected override bool ButtonGui(BGFieldCellContext context)
        {
            context.styles[0] = context.DefaultButtonCellStyle;
            if (BGRuntimeEntitiesTableCustomProcessor.PreProcess(context)) return false;
            var result = DrawColor(context, ((BGFieldColor) context.field)[context.entity.Index]);
            BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
            return result;
        }

        protected override void OnClick(BGFieldColor field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], v => field[entityIndex] = v, cellContext);
        }

        /// <summary>
        /// A button sized by context.options alone, with the colour painted inside it; true when
        /// clicked.
        /// </summary>
        public static bool DrawColor(BGFieldCellContext context, Color color)
        {
            var clicked = GUILayout.Button("", BGRuntimeStyle.CellButtonLB, context.options);
            if (!BGRuntimeUtility.EventIsRepaint) return clicked;
            var rect = GUILayoutUtility.GetLastRect();
            var previous = GUI.color;
            GUI.color = color;
            GUI.DrawTexture(new Rect(rect.x + 4, rect.y + 4, rect.width - 8, rect.height - 8), Texture2D.whiteTexture);
            GUI.color = previous;
            return clicked;
        }

        public static void Popup(Color val, Action<Color> setter, BGFieldCellContext context)
        {
            Popup(new[] {"r", "g", "b", "a"}, new[] {val.r, val.g, val.b, val.a}, v => setter(new Color(v[0], v[1], v[2], v[3])), context);
        }
    }
}
