/*
 * The plain value fields, the name field (a string field) and the nullable fields. Each holds one value per row of its meta.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGFieldBool : BGField<bool>
    {
        /// <summary>
        /// The base constructor registers the field with the meta and then appends one false per
        /// row the meta already has, so a field added to a meta with 3 rows starts with 3 values of
        /// false and stays in step as rows are added or deleted.
        /// </summary>
        public BGFieldBool(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// SetValue unboxes with a cast to decimal, so a boxed double or int throws
    /// InvalidCastException; the same exact-type rule holds for every field in this file, and a
    /// null given to a field that is not nullable throws NullReferenceException.
    /// </summary>
    public class BGFieldDecimal : BGField<decimal>
    {
        public BGFieldDecimal(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldDouble : BGField<double>
    {
        public BGFieldDouble(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldFloat : BGField<float>
    {
        public BGFieldFloat(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldInt : BGField<int>
    {
        public BGFieldInt(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldLong : BGField<long>
    {
        public BGFieldLong(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// A new row starts with null, not an empty string, and ToString of such a row gives null.
    /// </summary>
    public class BGFieldString : BGField<string>
    {
        public BGFieldString(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// Keeps and prints its values exactly as BGFieldString does.
    /// </summary>
    public class BGFieldText : BGField<string>
    {
        public BGFieldText(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector2 : BGField<Vector2>
    {
        public BGFieldVector2(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector3 : BGField<Vector3>
    {
        public BGFieldVector3(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector4 : BGField<Vector4>
    {
        public BGFieldVector4(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// A new row starts at default(Quaternion), whose four components are all zero, not at
    /// Quaternion.identity.
    /// </summary>
    public class BGFieldQuaternion : BGField<Quaternion>
    {
        public BGFieldQuaternion(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// A new row starts at default(Color), which is transparent black (0, 0, 0, 0).
    /// </summary>
    public class BGFieldColor : BGField<Color>
    {
        public BGFieldColor(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldBounds : BGField<Bounds>
    {
        public BGFieldBounds(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>
    /// BGMetaEntity makes one of these, named "name", as its NameField, so BGEntity.Name reads and
    /// writes this field at the row's index; a new row's name is null until it is set.
    /// </summary>
    public class BGFieldEntityName : BGFieldString
    {
        public BGFieldEntityName(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    /// <summary>A field of T? values: null until a value is set.</summary>
    public abstract class BGFieldCachedStructNullableA<T> : BGField<T?> where T : struct
    {
        /// <summary>
        /// default(T?) is null, so every row, old or new, starts with no value; SetValue takes null
        /// or a boxed T, and GetValue of an empty row gives null, which ToString also turns into
        /// null.
        /// </summary>
        protected BGFieldCachedStructNullableA(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldBoolNullable : BGFieldCachedStructNullableA<bool>
    {
        public BGFieldBoolNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldDoubleNullable : BGFieldCachedStructNullableA<double>
    {
        public BGFieldDoubleNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldFloatNullable : BGFieldCachedStructNullableA<float>
    {
        public BGFieldFloatNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldIntNullable : BGFieldCachedStructNullableA<int>
    {
        public BGFieldIntNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldLongNullable : BGFieldCachedStructNullableA<long>
    {
        public BGFieldLongNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector2Nullable : BGFieldCachedStructNullableA<Vector2>
    {
        public BGFieldVector2Nullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector3Nullable : BGFieldCachedStructNullableA<Vector3>
    {
        public BGFieldVector3Nullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldVector4Nullable : BGFieldCachedStructNullableA<Vector4>
    {
        public BGFieldVector4Nullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldQuaternionNullable : BGFieldCachedStructNullableA<Quaternion>
    {
        public BGFieldQuaternionNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }

    public class BGFieldColorNullable : BGFieldCachedStructNullableA<Color>
    {
        public BGFieldColorNullable(BGMetaEntity meta, string name) : base(meta, name) { }
    }
}
