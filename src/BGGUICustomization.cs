/*
 * The editor's font size settings: extra points for the table cells, the popups and the table
 * toolbar. Each Get returns the style itself when its extra is 0, else a copy with the larger font,
 * kept while the style lives and made again when the extra changes.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    [Serializable]
    public class BGGUICustomization
    {
        public int cellFontSizeExtra;
        public int popupFontSizeExtra;
        public int tableToolbarFontSizeExtra;

        private readonly ConditionalWeakTable<GUIStyle, GUIStyle> enlarged = new ConditionalWeakTable<GUIStyle, GUIStyle>();

        public GUIStyle GetCellStyle(GUIStyle style) => Get(style, cellFontSizeExtra);
        public GUIStyle GetPopupStyle(GUIStyle style) => Get(style, popupFontSizeExtra);
        public GUIStyle GetToolbarStyle(GUIStyle style) => Get(style, tableToolbarFontSizeExtra);

        private GUIStyle Get(GUIStyle style, int extra)
        {
            if (extra == 0) return style;
            var fontSize = (style.fontSize == 0 ? 12 : style.fontSize) + extra;
            if (enlarged.TryGetValue(style, out var copy) && copy.fontSize == fontSize) return copy;
            copy = new GUIStyle(style) {fontSize = fontSize};
            enlarged.AddOrUpdate(style, copy);
            return copy;
        }
    }
}
