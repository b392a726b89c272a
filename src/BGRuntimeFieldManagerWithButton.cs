/*
 * Base for editors that draw a cell as a button showing the value and open an editor on click.
 * Edit draws the button through ButtonGui and calls OnClick with the typed field and entity index
 * only when the button is clicked.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeFieldManagerWithButton<T> : BGRuntimeFieldManager
        where T : BGField
    {
        protected abstract void OnClick(T field, int entityIndex, BGFieldCellContext cellContext);

        public override void Edit(BGFieldCellContext context)
        {
            if (!ButtonGui(context)) return;
            OnClick((T)context.field,context.entity.Index,context);
        }


        /// <summary>
        /// Returns false when the custom processor took over the cell, so OnClick cannot fire for
        /// it.
        /// </summary>
        protected virtual bool ButtonGui(BGFieldCellContext context)
        {
            context.styles[0] = context.DefaultButtonCellStyle;
            if (!BGRuntimeEntitiesTableCustomProcessor.PreProcess(context))
            {
                var result = GUILayout.Button(GetButtonText((T) context.field, context.entity.Index), context.styles[0], context.options);
                BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
                return result;
            }

            return false;
        }

        /// <summary>
        /// Defaults to the field's own text for that entity; list managers override this.
        /// </summary>
        protected virtual string GetButtonText(T fieldTyped,int entityIndex)
        {
            return fieldTyped.ToString(entityIndex);
        }

        /// <summary>
        /// Sizes the label to the width of its text so that it does not stretch in a horizontal
        /// row.
        /// </summary>
        protected static void Label(string message, GUIStyle labelStyle)
        {
            GUILayout.Label(message, labelStyle, GUILayout.Width(labelStyle.CalcSize(new GUIContent(message)).x));
        }

        /// <summary>
        /// Writes the edited text back through ref, because GUILayout returns the new value each
        /// frame.
        /// </summary>
        protected static void TextField(ref string value, GUIStyle style)
        {
            value = GUILayout.TextField(value, style);
        }

    }
    
    
}
