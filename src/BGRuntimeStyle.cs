/*
 * Builds the shared IMGUI styles for the runtime table and editor widgets, each created lazily on
 * first access and cached in a private static field. Every public property passes its field by
 * reference and a factory lambda to Get. Get builds the style when the field is null or when the
 * cached style has lost its normal background texture, so a style comes back after a skin reload
 * drops its textures. All textures come from BGBinaryRuntimeResources. The paired LB and LTB
 * variants repeat a base style's layout and swap only its textures.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    /// <summary>
    /// Holds no instance state: all styles live in static fields, so every table and view shares
    /// the same GUIStyle objects, and a change to one shows everywhere it is used.
    /// </summary>
    public class BGRuntimeStyle
    {
        #region layout styles

        #region table

        /// <summary>
        /// Cache slot for WindowTitle; it stays null until first access, and Get replaces it
        /// whenever its normal background is gone.
        /// </summary>
        private static GUIStyle windowTitle;

        /// <summary>
        /// Bold white title text on the window header texture. The 4-pixel border keeps the
        /// texture's corners unstretched while the middle scales to the title width.
        /// </summary>
        public static GUIStyle WindowTitle =>
            //in order not to be null when accessed from constructor
            Get(ref windowTitle, () => new GUIStyle {
                padding = new RectOffset(4, 4, 4, 4), border = new RectOffset(4, 4, 4, 4),
                fontStyle = FontStyle.Bold,
                normal = {background = BGBinaryRuntimeResources.BGWindowHeader.Texture, textColor = new Color32(255, 255, 255, 255)},
            });

        private static GUIStyle tableName;

        /// <summary>
        /// fixedHeight 18 pins the label height whatever the font. The right padding of 20, against
        /// 14 on the left, leaves extra room at the texture's right side.
        /// </summary>
        public static GUIStyle TableName =>
            Get(ref tableName, () => new GUIStyle {
                    padding = new RectOffset(14, 20, 2, 2), border = new RectOffset(8, 8, 8, 8),
                    fixedHeight = 18,
                    fontStyle = FontStyle.Bold,
                    normal = {background = BGBinaryRuntimeResources.BGTableName.Texture, textColor = new Color32(102, 144, 165, 255)},
                }
            );


        private static GUIStyle box;

        /// <summary>
        /// Plain framed background with no padding, so content sits directly against the 8-pixel
        /// unstretched texture border.
        /// </summary>
        public static GUIStyle Box =>
            Get(ref box, () => new GUIStyle {
                    border = new RectOffset(8, 8, 8, 8),
                    normal = {background = BGBinaryRuntimeResources.BGBox.Texture}
                }
            );

        private static GUIStyle button;

        /// <summary>
        /// Switches to the pressed texture while held, which is the active state. Text is clipped
        /// instead of overflowing, so a long caption never spills past the button.
        /// </summary>
        public static GUIStyle Button =>
            Get(ref button, () => new GUIStyle {
                    border = new RectOffset(4, 4, 4, 4), padding = new RectOffset(2, 2, 2, 2),
                    margin = new RectOffset(1, 1, 1, 1),
                    alignment = TextAnchor.MiddleCenter, clipping = TextClipping.Clip,
                    normal = {background = BGBinaryRuntimeResources.BGButton.Texture, textColor = new Color32(37, 54, 60, 255)},
                    active = {background = BGBinaryRuntimeResources.BGButtonPressed.Texture, textColor = new Color32(37, 54, 60, 255)},
                }
            );

        private static GUIStyle editor_label;

        /// <summary>
        /// Takes its font from the built-in label style of the current skin and draws white text
        /// with rich-text tags shown literally.
        /// </summary>
        public static GUIStyle Editor_label =>
            Get(ref editor_label, () => new GUIStyle {
                    border = new RectOffset(0, 0, 0, 0), padding = new RectOffset(2, 2, 1, 2),
                    margin = new RectOffset(4, 4, 2, 2),
                    overflow = new RectOffset(0, 0, 0, 0), font = new GUIStyle("label").font,
                    clipping = TextClipping.Clip, richText = false, normal = {textColor = Color.white}
                }
            );

        private static GUIStyle cellHeader;

        /// <summary>
        /// Header style for the last column of a table, as chosen by
        /// BGRuntimeTable.GetTableHeaderStyle. CellHeaderLTB below is identical except for its
        /// texture and is used for every other column.
        /// </summary>
        public static GUIStyle CellHeader =>
            Get(ref cellHeader, () => new GUIStyle {
                    fontSize = 12, padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 8, 8, 8), alignment = TextAnchor.MiddleCenter,
                    clipping = TextClipping.Clip,
                    normal = {textColor = Color.white, background = BGBinaryRuntimeResources.BGHeader.Texture}
                }
            );

        private static GUIStyle cellHeaderLTB;

        public static GUIStyle CellHeaderLTB =>
            Get(ref cellHeaderLTB, () => new GUIStyle {
                    fontSize = 12, padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 8, 8, 8), alignment = TextAnchor.MiddleCenter,
                    clipping = TextClipping.Clip,
                    normal = {textColor = Color.white, background = BGBinaryRuntimeResources.BGHeaderLTB.Texture}
                }
            );

        private static GUIStyle cell;

        /// <summary>
        /// Cell and CellLB share padding and border. Active and focused both use the active-cell
        /// texture, so a cell that is pressed and one being edited are highlighted the same way.
        /// </summary>
        public static GUIStyle Cell =>
            Get(ref cell, () => new GUIStyle {
                    padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 8, 8, 8),
                    clipping = TextClipping.Clip, richText = false,
                    normal = {background = BGBinaryRuntimeResources.BGCell.Texture},
                    active = {background = BGBinaryRuntimeResources.BGCellActive.Texture},
                    focused = {background = BGBinaryRuntimeResources.BGCellActive.Texture},
                }
            );

        private static GUIStyle cellLB;

        public static GUIStyle CellLB =>
            Get(ref cellLB, () => new GUIStyle {
                    padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 8, 8, 8),
                    clipping = TextClipping.Clip, richText = false,
                    normal = {background = BGBinaryRuntimeResources.BGCellLB.Texture},
                    active = {background = BGBinaryRuntimeResources.BGCellActive.Texture},
                    focused = {background = BGBinaryRuntimeResources.BGCellActive.Texture},
                }
            );

        private static GUIStyle editor_textField;

        /// <summary>
        /// Text is black in every normal and on state. Only normal and focused carry textures, so
        /// the field background changes when it takes keyboard focus.
        /// </summary>
        public static GUIStyle Editor_textField =>
            Get(ref editor_textField, () => new GUIStyle {
                    border = new RectOffset(3, 3, 3, 3), padding = new RectOffset(3, 3, 1, 2),
                    margin = new RectOffset(4, 4, 2, 2),
                    overflow = new RectOffset(0, 0, 0, 0), clipping = TextClipping.Clip,
                    imagePosition = ImagePosition.TextOnly,
                    richText = false, active = {textColor = new Color(0f, 0f, 0f, 1f)},
                    focused = {
                        textColor = new Color(0f, 0f, 0f, 1f),
                        background = BGBinaryRuntimeResources.EditorTextFieldFocused.Texture
                    }, hover = {textColor = new Color(0f, 0f, 0f, 1f)},
                    normal = {
                        textColor = new Color(0f, 0f, 0f, 1f),
                        background = BGBinaryRuntimeResources.EditorTextFieldNormal.Texture
                    },
                    onActive = {textColor = new Color(0f, 0f, 0f, 1f)},
                    onFocused = {textColor = new Color(0f, 0f, 0f, 1f)},
                    onHover = {textColor = new Color(0f, 0f, 0f, 1f)},
                    onNormal = {textColor = new Color(0f, 0f, 0f, 1f)}
                }
            );

        private static GUIStyle cellHeaderDesc;

        /// <summary>
        /// Sort-direction header styles. CellHeaderDesc and CellHeaderAsc differ only in texture,
        /// use font size 11 against 12 for CellHeader, and keep 16 unstretched pixels on the
        /// texture's right edge instead of 8. Unlike the other header styles, they set no clipping.
        /// </summary>
        public static GUIStyle CellHeaderDesc =>
            Get(ref cellHeaderDesc, () => new GUIStyle {
                    fontSize = 11, padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 16, 8, 8), alignment = TextAnchor.MiddleCenter,
                    normal = {textColor = Color.white, background = BGBinaryRuntimeResources.BGHeaderDesc.Texture}
                }
            );

        private static GUIStyle cellHeaderAsc;

        public static GUIStyle CellHeaderAsc =>
            Get(ref cellHeaderAsc, () => new GUIStyle {
                    fontSize = 11, padding = new RectOffset(4, 4, 4, 4),
                    border = new RectOffset(8, 16, 8, 8), alignment = TextAnchor.MiddleCenter,
                    normal = {textColor = Color.white, background = BGBinaryRuntimeResources.BGHeaderAsc.Texture}
                }
            );


        private static GUIStyle cellButton;

        /// <summary>
        /// wordWrap breaks long cell text onto further lines instead of cutting it off. The left
        /// padding of 8 sets text away from the button edge, and pressing swaps both the texture
        /// and the text colour.
        /// </summary>
        public static GUIStyle CellButton =>
            Get(ref cellButton, () => new GUIStyle {
                    padding = new RectOffset(8, 4, 4, 4), border = new RectOffset(8, 8, 8, 8),
                    clipping = TextClipping.Clip, wordWrap = true,
                    normal = {background = BGBinaryRuntimeResources.BGCellButton.Texture, textColor = new Color32(4, 86, 107, 255)},
                    active = {background = BGBinaryRuntimeResources.BGCellButtonPressed.Texture, textColor = new Color32(117, 189, 206, 255)},
                }
            );

        private static GUIStyle cellButtonLB;

        public static GUIStyle CellButtonLB =>
            Get(ref cellButtonLB, () => new GUIStyle {
                    padding = new RectOffset(8, 4, 4, 4), border = new RectOffset(8, 8, 8, 8),
                    clipping = TextClipping.Clip, wordWrap = true,
                    normal = {background = BGBinaryRuntimeResources.BGCellButtonLB.Texture, textColor = new Color32(4, 86, 107, 255)},
                    active = {background = BGBinaryRuntimeResources.BGCellButtonPressedLB.Texture, textColor = new Color32(117, 189, 206, 255)},
                }
            );

        private static GUIStyle cellToggle;

        /// <summary>
        /// Toggle drawn as a cell, with onNormal holding the texture for the checked state. The
        /// 22-pixel right border and padding reserve an unstretched strip on the right, and content
        /// is aligned against that strip.
        /// </summary>
        public static GUIStyle CellToggle =>
            Get(ref cellToggle, () => new GUIStyle {
                    padding = new RectOffset(0, 22, 0, 0), border = new RectOffset(4, 22, 19, 2),
                    alignment = TextAnchor.MiddleRight,
                    normal = {background = BGBinaryRuntimeResources.BGCellToggle.Texture},
                    onNormal = {background = BGBinaryRuntimeResources.BGCellToggleOn.Texture},
                }
            );

        private static GUIStyle cellToggleLB;

        public static GUIStyle CellToggleLB =>
            Get(ref cellToggleLB, () => new GUIStyle {
                    padding = new RectOffset(0, 22, 0, 0), border = new RectOffset(4, 22, 19, 2),
                    alignment = TextAnchor.MiddleRight,
                    normal = {background = BGBinaryRuntimeResources.BGCellToggleLB.Texture},
                    onNormal = {background = BGBinaryRuntimeResources.BGCellToggleOnLB.Texture},
                }
            );

        private static GUIStyle buttonBackground;

        /// <summary>
        /// Background frame with 4-pixel padding inside an 8-pixel unstretched border;
        /// ButtonBackgroundLB differs only by texture.
        /// </summary>
        public static GUIStyle ButtonBackground =>
            Get(ref buttonBackground, () => new GUIStyle {
                    border = new RectOffset(8, 8, 8, 8), padding = new RectOffset(4, 4, 4, 4),
                    normal = {background = BGBinaryRuntimeResources.BGButtonBackground.Texture}
                }
            );

        private static GUIStyle buttonBackgroundLB;

        public static GUIStyle ButtonBackgroundLB =>
            Get(ref buttonBackgroundLB, () => new GUIStyle {
                    border = new RectOffset(8, 8, 8, 8), padding = new RectOffset(4, 4, 4, 4),
                    normal = {background = BGBinaryRuntimeResources.BGButtonBackgroundLB.Texture}
                }
            );

        private static GUIStyle buttonDelete;

        /// <summary>
        /// No size or padding is set, so the delete button fills whatever rect it is given.
        /// BGRuntimeTable.DeleteColumn draws it over each row's cell rect.
        /// </summary>
        public static GUIStyle ButtonDelete =>
            Get(ref buttonDelete, () => new GUIStyle {
                    border = new RectOffset(2, 2, 16, 4),
                    normal = {background = BGBinaryRuntimeResources.BGButtonDelete.Texture},
                    active = {background = BGBinaryRuntimeResources.BGButtonDeletePressed.Texture}
                }
            );

        private static GUIStyle buttonAdd;

        /// <summary>
        /// Fixed at 22x22 to match the 22-pixel header height in BGRuntimeTable, which draws this
        /// button over the left end of the first header.
        /// </summary>
        public static GUIStyle ButtonAdd =>
            Get(ref buttonAdd, () => new GUIStyle {
                    border = new RectOffset(4, 4, 4, 4),
                    fixedWidth = 22, fixedHeight = 22,
                    normal = {background = BGBinaryRuntimeResources.BGButtonAdd.Texture},
                    active = {background = BGBinaryRuntimeResources.BGButtonAddPressed.Texture}
                }
            );

        #endregion

        #endregion

        #region static part

        //note: noTexture as a workaround during GUISkin reloading
        public static GUIStyle Get(ref GUIStyle style, Func<GUIStyle> getter, bool noTexture = false)
        {
            //no need to reinitialize if initialized already- except the case the texture is lost on the GUISkin reload
            if (style == null || !noTexture && style.normal.background == null)
                style = getter();

            // The cached style is returned unless it is null or, when noTexture is false, its
            // normal background is null. Passing noTexture true stops a style that has no normal
            // texture from being rebuilt on every call. For example, after a skin reload clears
            // Button's texture, the next access to Button runs the factory again and stores the
            // fresh style.
            return style;
        }

        #endregion
    }
}
