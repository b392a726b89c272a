/*
 * The enum fields: a single value of an enum type, which a new row starts at the enum's zero value,
 * or a list of such values. Each holds one value per row of its meta.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
    public interface BGFieldEnumI
    {
        Type EnumType { get; }
    }

    public abstract class BGFieldEnumA : BGField<Enum>, BGFieldEnumI
    {
        public Type EnumType { get; }

        protected BGFieldEnumA(BGMetaEntity meta, string name, Type enumType) : base(meta, name)
        {
            EnumType = enumType;
            for (var i = 0; i < meta.CountEntities; i++) this[i] = DefaultValue;
        }

        protected override Enum DefaultValue => EnumType == null ? null : (Enum) Enum.ToObject(EnumType, 0);
    }

    public class BGFieldEnum : BGFieldEnumA
    {
        public BGFieldEnum(BGMetaEntity meta, string name, Type enumType) : base(meta, name, enumType) { }
    }

    public class BGFieldEnumByte : BGFieldEnumA
    {
        public BGFieldEnumByte(BGMetaEntity meta, string name, Type enumType) : base(meta, name, enumType) { }
    }

    public class BGFieldEnumShort : BGFieldEnumA
    {
        public BGFieldEnumShort(BGMetaEntity meta, string name, Type enumType) : base(meta, name, enumType) { }
    }

    public abstract class BGFieldEnumListA<T> : BGField<List<Enum>>
    {
        public Type EnumType { get; }

        protected BGFieldEnumListA(BGMetaEntity meta, string name, Type enumType) : base(meta, name)
        {
            EnumType = enumType;
        }
    }

    public class BGFieldEnumList : BGFieldEnumListA<int>
    {
        public BGFieldEnumList(BGMetaEntity meta, string name, Type enumType) : base(meta, name, enumType) { }
    }
}
