/*
 * The list fields. Each holds one value per row of its meta.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    /// <summary>
    /// A new row starts with null, not an empty list, because the default of a List&lt;double&gt;
    /// is null; a list has to be made and set before items can be added to it.
    /// </summary>
    public class BGFieldListDouble : BGField<List<double>>
    {
        public BGFieldListDouble(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListFloat : BGField<List<float>>
    {
        public BGFieldListFloat(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// ToString joins the items with ", ", so a row holding [1, 2, 3] gives "1, 2, 3"; an empty
    /// list gives an empty string and a null row gives null.
    /// </summary>
    public class BGFieldListInt : BGField<List<int>>
    {
        public BGFieldListInt(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListLong : BGField<List<long>>
    {
        public BGFieldListLong(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListQuaternion : BGField<List<Quaternion>>
    {
        public BGFieldListQuaternion(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// Forget clears only BGEntity values and lists of BGEntity, so deleting a row never changes
    /// these lists.
    /// </summary>
    public class BGFieldListString : BGField<List<string>>
    {
        public BGFieldListString(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListVector2 : BGField<List<Vector2>>
    {
        public BGFieldListVector2(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListVector3 : BGField<List<Vector3>>
    {
        public BGFieldListVector3(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldListVector4 : BGField<List<Vector4>>
    {
        public BGFieldListVector4(BGMetaEntity meta, string name) : base(meta, name) { }
    }
}
