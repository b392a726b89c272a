/*
 * The editor's images. The art is missing: each resource is a blank placeholder texture, named
 * after the resource, made on first use.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    /// <summary>
    /// Holds one named resource per editor image. No texture exists until a resource's Texture is
    /// first read.
    /// </summary>
    public static class BGBinaryRuntimeResources
    {
        /// <summary>
        /// Each string matches its field name and becomes the name of the texture.
        /// </summary>
        public static readonly BGBinaryRuntimeResource BGBox = new BGBinaryRuntimeResource("BGBox");
        public static readonly BGBinaryRuntimeResource BGButton = new BGBinaryRuntimeResource("BGButton");
        public static readonly BGBinaryRuntimeResource BGButtonAdd = new BGBinaryRuntimeResource("BGButtonAdd");
        public static readonly BGBinaryRuntimeResource BGButtonAddPressed = new BGBinaryRuntimeResource("BGButtonAddPressed");
        public static readonly BGBinaryRuntimeResource BGButtonBackground = new BGBinaryRuntimeResource("BGButtonBackground");
        public static readonly BGBinaryRuntimeResource BGButtonBackgroundLB = new BGBinaryRuntimeResource("BGButtonBackgroundLB");
        public static readonly BGBinaryRuntimeResource BGButtonDelete = new BGBinaryRuntimeResource("BGButtonDelete");
        public static readonly BGBinaryRuntimeResource BGButtonDeletePressed = new BGBinaryRuntimeResource("BGButtonDeletePressed");
        public static readonly BGBinaryRuntimeResource BGButtonPressed = new BGBinaryRuntimeResource("BGButtonPressed");
        public static readonly BGBinaryRuntimeResource BGCell = new BGBinaryRuntimeResource("BGCell");
        public static readonly BGBinaryRuntimeResource BGCellActive = new BGBinaryRuntimeResource("BGCellActive");
        public static readonly BGBinaryRuntimeResource BGCellButton = new BGBinaryRuntimeResource("BGCellButton");
        public static readonly BGBinaryRuntimeResource BGCellButtonLB = new BGBinaryRuntimeResource("BGCellButtonLB");
        public static readonly BGBinaryRuntimeResource BGCellButtonPressed = new BGBinaryRuntimeResource("BGCellButtonPressed");
        public static readonly BGBinaryRuntimeResource BGCellButtonPressedLB = new BGBinaryRuntimeResource("BGCellButtonPressedLB");
        public static readonly BGBinaryRuntimeResource BGCellLB = new BGBinaryRuntimeResource("BGCellLB");
        public static readonly BGBinaryRuntimeResource BGCellToggle = new BGBinaryRuntimeResource("BGCellToggle");
        public static readonly BGBinaryRuntimeResource BGCellToggleLB = new BGBinaryRuntimeResource("BGCellToggleLB");
        public static readonly BGBinaryRuntimeResource BGCellToggleOn = new BGBinaryRuntimeResource("BGCellToggleOn");
        public static readonly BGBinaryRuntimeResource BGCellToggleOnLB = new BGBinaryRuntimeResource("BGCellToggleOnLB");
        public static readonly BGBinaryRuntimeResource BGFirst = new BGBinaryRuntimeResource("BGFirst");
        public static readonly BGBinaryRuntimeResource BGHeader = new BGBinaryRuntimeResource("BGHeader");
        public static readonly BGBinaryRuntimeResource BGHeaderAsc = new BGBinaryRuntimeResource("BGHeaderAsc");
        public static readonly BGBinaryRuntimeResource BGHeaderDesc = new BGBinaryRuntimeResource("BGHeaderDesc");
        public static readonly BGBinaryRuntimeResource BGHeaderLTB = new BGBinaryRuntimeResource("BGHeaderLTB");
        public static readonly BGBinaryRuntimeResource BGLast = new BGBinaryRuntimeResource("BGLast");
        public static readonly BGBinaryRuntimeResource BGNext = new BGBinaryRuntimeResource("BGNext");
        public static readonly BGBinaryRuntimeResource BGPrevious = new BGBinaryRuntimeResource("BGPrevious");
        public static readonly BGBinaryRuntimeResource BGRemoveIcon = new BGBinaryRuntimeResource("BGRemoveIcon");
        public static readonly BGBinaryRuntimeResource BGResizeH = new BGBinaryRuntimeResource("BGResizeH");
        public static readonly BGBinaryRuntimeResource BGSelected = new BGBinaryRuntimeResource("BGSelected");
        public static readonly BGBinaryRuntimeResource BGTableName = new BGBinaryRuntimeResource("BGTableName");
        public static readonly BGBinaryRuntimeResource BGWindowHeader = new BGBinaryRuntimeResource("BGWindowHeader");
        public static readonly BGBinaryRuntimeResource EditorTextFieldFocused = new BGBinaryRuntimeResource("EditorTextFieldFocused");
        public static readonly BGBinaryRuntimeResource EditorTextFieldNormal = new BGBinaryRuntimeResource("EditorTextFieldNormal");
    }

    /// <summary>
    /// Pairs a name with a texture that is built once and then reused.
    /// </summary>
    public class BGBinaryRuntimeResource
    {
        private readonly string name;
        /// <summary>
        /// Null until the first Texture read, after which it holds the built texture for the
        /// object's lifetime.
        /// </summary>
        private Texture2D texture;

        public BGBinaryRuntimeResource(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The first read builds a 16 by 16 texture named after the resource and stores it, so
        /// later reads return that same instance.
        /// </summary>
        public Texture2D Texture => texture ?? (texture = new Texture2D(16, 16) {name = name});
    }
}
