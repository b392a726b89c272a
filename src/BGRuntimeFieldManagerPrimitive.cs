/*
 * Edits plain value cells. The number managers open a small popup filled with the current value as
 * text. The popup's second callback parses that text and calls the setter only when parsing
 * succeeds, so invalid text leaves the cell unchanged. Each number Popup is a public static method
 * that takes a setter, which lets the nullable managers reuse it. Strings and entity names are
 * edited inline in the cell. Long text is edited in a larger popup that writes on every keystroke,
 * with no parse or commit step.
 */
using System;

namespace BansheeGz.BGDatabase
{
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldBool))]
    public class BGRuntimeFieldManagerBool : BGRuntimeFieldManager
    {
        public override void Edit(BGFieldCellContext context)
        {
            context.styles[0] = context.context.guiCustomization.GetCellStyle(context.last ? BGRuntimeStyle.CellToggle : BGRuntimeStyle.CellToggleLB);
            if (BGRuntimeEntitiesTableCustomProcessor.PreProcess(context)) return;
            var field = (BGFieldBool) context.field;
            field[context.entity.Index] = UnityEngine.GUILayout.Toggle(field[context.entity.Index], "", context.styles[0], context.options);
            BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
        }
    }
	
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldDecimal))]
    public class BGRuntimeFieldManagerDecimal : BGRuntimeFieldManagerWithButton<BGFieldDecimal>
    {
        protected override void OnClick(BGFieldDecimal field, int entityIndex, BGFieldCellContext context)
        {
            // Decimal's Popup takes a getter rather than a value. The getter is called once, when
            // the popup is opened, to fill the text.
            Popup(()=> field[entityIndex], v=> field[entityIndex] = v, context);
        }

        public static void Popup(Func<decimal> getter, Action<decimal> setter, BGFieldCellContext context)
        {
	        // The text is a local captured by both callbacks, so edits made in the text field
	        // persist across the popup's GUI passes, and the final text is what gets parsed.
	        var value = getter()+"";
	        var focusTransferer = new BGTransferFocus(true);
            BGRuntimeDatabaseEditor.Popup(200,40,"Set value",()=>
            {
	            var controlStyle = context.DefaultPopupControlStyle;
	            focusTransferer.Start();
                 TextField(ref value, controlStyle);
	            focusTransferer.End();
                return false;
            }, () => 
            {
                // decimal.TryParse uses the same current culture that formatted the starting text,
                // so an unedited decimal parses back to the same value.
                if (decimal.TryParse(value, out var d))
                    setter(d);
            });
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldDouble))]
    public class BGRuntimeFieldManagerDouble : BGRuntimeFieldManagerWithButton<BGFieldDouble>
    {
        protected override void OnClick(BGFieldDouble field, int entityIndex, BGFieldCellContext context)
        {
            // The current value is read once here. The setter writes back to the same entity index
            // whenever the popup calls it.
            Popup(field[entityIndex], d=> field[entityIndex] = d, context);
        }

        public static void Popup(double val, Action<double> setter, BGFieldCellContext context)
        {
	        var value = val+"";
	        var focusTransferer = new BGTransferFocus(true);
            BGRuntimeDatabaseEditor.Popup(200,40,"Set value",()=>
            {
	            var controlStyle = context.DefaultPopupControlStyle;
	            focusTransferer.Start();
                 TextField(ref value, controlStyle);
	            focusTransferer.End();
                return false;
            }, () => 
            {
                // Text that fails to parse, such as "1e" or an empty box, makes the callback skip
                // the setter, so the cell keeps its old value.
                if (double.TryParse(value, out var d))
                    setter(d);
            });
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldFloat))]
    public class BGRuntimeFieldManagerFloat : BGRuntimeFieldManagerWithButton<BGFieldFloat>
    {
        protected override void OnClick(BGFieldFloat field, int entityIndex, BGFieldCellContext context)
        {
            Popup(field[entityIndex], f=> field[entityIndex] = f, context);
        }

        public static void Popup(float val, Action<float> setter, BGFieldCellContext context)
        {
	        var value = val+"";
	        var focusTransferer = new BGTransferFocus(true);
            BGRuntimeDatabaseEditor.Popup(200,40,"Set value",() =>
            {
	            focusTransferer.Start();
                TextField(ref value, context.DefaultPopupControlStyle);
	            focusTransferer.End();
                return false;
            }, () => 
            {
                // As with double, unparsable text is dropped without changing the cell.
                if (float.TryParse(value, out var f))
                    setter(f);
            });
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldInt))]
    public class BGRuntimeFieldManagerInt : BGRuntimeFieldManagerWithButton<BGFieldInt>
    {
        protected override void OnClick(BGFieldInt field, int entityIndex, BGFieldCellContext context)
        {
            Popup(field[entityIndex], i=> field[entityIndex] = i, context);
        }

        public static void Popup(int val, Action<int> setter, BGFieldCellContext context)
        {
	        var value = val+"";
	        var focusTransferer = new BGTransferFocus(true);
            BGRuntimeDatabaseEditor.Popup(200,40,"Set value",() =>
            {
	            focusTransferer.Start();
                TextField(ref value, context.DefaultPopupControlStyle);
	            focusTransferer.End();
                return false;
            }, () => 
            {
                // int.TryParse rejects text outside the int range, e.g. "2147483648", and also
                // decimals such as "1.5", so in those cases the setter is not called.
                if (int.TryParse(value, out var i))
                    setter(i);
            });
        }
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldLong))]
    public class BGRuntimeFieldManagerLong : BGRuntimeFieldManagerWithButton<BGFieldLong>
    {
        protected override void OnClick(BGFieldLong field, int entityIndex, BGFieldCellContext context)
        {
            Popup(field[entityIndex], l=> field[entityIndex] = l, context);
        }

        public static void Popup(long val, Action<long> setter, BGFieldCellContext context)
        {
	        var value = val+"";
	        var focusTransferer = new BGTransferFocus(true);
            BGRuntimeDatabaseEditor.Popup(200,40,"Set value",()=>
            {
	            focusTransferer.Start();
                TextField(ref value, context.DefaultPopupControlStyle);
	            focusTransferer.End();
                return false;
            }, () => 
            {
                // The same range rule applies with long bounds, e.g. "9223372036854775808", one
                // past long.MaxValue, fails and leaves the cell unchanged.
                if (long.TryParse(value, out var l))
                    setter(l);
            });
        }
    }
    
    /// <summary>
    /// Entity names reuse the string manager's inline text field unchanged.
    /// </summary>
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldEntityName))]
    public class BGRuntimeFieldManagerName : BGRuntimeFieldManagerString
    {
    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldString))]
    public class BGRuntimeFieldManagerString : BGRuntimeFieldManager
    {
        
        public override void Edit(BGFieldCellContext context)
        {
	        // The style goes into context.styles[0] before PreProcess. When PreProcess returns
	        // true, the inline editor and PostProcess are both skipped.
	        context.styles[0] = context.DefaultCellStyle;
            var field = (BGFieldString) context.field;
            var value = field[context.entity.Index];
            if (BGRuntimeEntitiesTableCustomProcessor.PreProcess(context)) return;
            // TextField's return value is assigned back on every pass, so the cell takes each edit
            // as it is typed.
            field[context.entity.Index] = UnityEngine.GUILayout.TextField(value, context.styles[0], context.options);
            BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
        }
        

    }
    
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldText))]
    public class BGRuntimeFieldManagerText : BGRuntimeFieldManagerWithButton<BGFieldText>
    {
        protected override void OnClick(BGFieldText field, int entityIndex, BGFieldCellContext context)
        {
            var focusTransferer = new BGTransferFocus(true);
            // No commit callback is passed. The TextArea below assigns into the cell on every
            // pass, so changes apply as they are typed.
            BGRuntimeDatabaseEditor.Popup(300,300,"Set value",()=>
            {
	            focusTransferer.Start();
                field[entityIndex] = UnityEngine.GUILayout.TextArea(field[entityIndex], context.GetPopupStyle(BGRuntimeStyle.Editor_textField),
                    UnityEngine.GUILayout.ExpandWidth(true), UnityEngine.GUILayout.ExpandHeight(true));
	            focusTransferer.End();
                return false;
            }, null);
        }
    }
}
