/*
 * Edits a Bounds cell through a popup of six text fields: centre x, y and z on the first row, and
 * the size (width, height and depth) on the second. Popup is public and static and takes a setter, so it
 * works with any field. The value is written only when the popup's second callback runs.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldBounds))]
    public class BGRuntimeFieldManagerBounds : BGRuntimeFieldManagerWithButton<BGFieldBounds>
    {
        protected override void OnClick(BGFieldBounds field, int entityIndex, BGFieldCellContext cellContext)
        {
            Popup(field[entityIndex], f => field[entityIndex] = f, cellContext);
        }

        public static void Popup(Bounds val, Action<Bounds> setter, BGFieldCellContext context)
        {
            // Values are turned into text once, before the popup opens. The closures keep these
            // strings, and the ref TextField calls update them between GUI passes.
            var cx = $"{val.center.x}";
            var cy = $"{val.center.y}";
            var cz = $"{val.center.z}";

            var ex = $"{val.size.x}";
            var ey = $"{val.size.y}";
            var ez = $"{val.size.z}";

            BGRuntimeDatabaseEditor.Popup(400, 40, "Set value", () =>
                {
                    var controlStyle = context.DefaultPopupControlStyle;
                    var labelStyle = context.DefaultPopupLabelStyle;
                    BGRuntimeUtility.Horizontal(() =>
                    {
                        Label("x", labelStyle);
                        TextField(ref cx, controlStyle);
                        Label("y", labelStyle);
                        TextField(ref cy, controlStyle);
                        Label("z", labelStyle);
                        TextField(ref cz, controlStyle);
                    });

                    BGRuntimeUtility.Horizontal(() =>
                    {
                        Label("width", labelStyle);
                        TextField(ref ex, controlStyle);
                        Label("height", labelStyle);
                        TextField(ref ey, controlStyle);
                        Label("depth", labelStyle);
                        TextField(ref ez, controlStyle);

                    });
                    return false;
                }
                , () =>
                {
                    // All six strings must parse with float.TryParse, which uses the current
                    // culture, or nothing is set. For example, an empty or non-numeric entry
                    // leaves the field unchanged.
                    float xc, yc, zc, xe, ye, ze;
                    if (float.TryParse(cx, out xc) && float.TryParse(cy, out yc) && float.TryParse(cz, out zc) &&
                        float.TryParse(ex, out xe) && float.TryParse(ey, out ye) && float.TryParse(ez, out ze))
                    {
                        setter(new Bounds(new Vector3(xc, yc, zc), new Vector3(xe, ye, ze)));
                    }
                });
        }
    }
}
