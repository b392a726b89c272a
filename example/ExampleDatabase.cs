/*
 * The start's small database: "Items" with a field of each plain, nullable, enum, list, vector,
 * quaternion, colour and bounds type; "Heroes" with a field of each relation kind and a nested
 * "bag", whose rows ("Bag") belong to heroes.
 */
using System.Collections.Generic;
using BansheeGz.BGDatabase;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The int-backed enum used by both the "enum" and "enumList" item fields.
    /// </summary>
    public enum Kind { Melee, Ranged, Magic }

    /// <summary>
    /// Byte-backed, to match the BGFieldEnumByte field that uses it.
    /// </summary>
    public enum Size : byte { Small, Medium, Large }

    /// <summary>
    /// Short-backed, to match the BGFieldEnumShort field that uses it.
    /// </summary>
    public enum Rarity : short { Common, Rare, Epic }

    public static class ExampleDatabase
    {
        /// <summary>
        /// Declares the metas first, because every field and the nested meta take their owner in
        /// the constructor, then the fields, then the rows, so that each field already exists when
        /// a row's value is written through it.
        /// </summary>
        public static BGRepo Build()
        {
            var repo = new BGRepo();
            var items = new BGMetaEntity(repo, "Items");
            var heroes = new BGMetaEntity(repo, "Heroes");
            // Bag rows are owned by heroes, so each one is created with a hero row as its owner
            // (see the bag loop below).
            var bag = new BGMetaNested(repo, "Bag", heroes);

            new BGFieldBool(items, "bool");
            new BGFieldDecimal(items, "decimal");
            new BGFieldDouble(items, "double");
            // Kept so the loop below can write item prices into the "float" column.
            var price = new BGFieldFloat(items, "float");
            new BGFieldInt(items, "int");
            new BGFieldLong(items, "long");
            new BGFieldString(items, "string");
            new BGFieldText(items, "text");
            new BGFieldBoolNullable(items, "bool?");
            new BGFieldDoubleNullable(items, "double?");
            new BGFieldFloatNullable(items, "float?");
            new BGFieldIntNullable(items, "int?");
            new BGFieldLongNullable(items, "long?");
            new BGFieldVector2Nullable(items, "vector2?");
            new BGFieldVector3Nullable(items, "vector3?");
            new BGFieldVector4Nullable(items, "vector4?");
            new BGFieldQuaternionNullable(items, "quaternion?");
            new BGFieldColorNullable(items, "color?");
            new BGFieldEnum(items, "enum", typeof(Kind));
            new BGFieldEnumByte(items, "enumByte", typeof(Size));
            new BGFieldEnumShort(items, "enumShort", typeof(Rarity));
            new BGFieldEnumList(items, "enumList", typeof(Kind));
            new BGFieldListDouble(items, "doubles");
            new BGFieldListFloat(items, "floats");
            new BGFieldListInt(items, "ints");
            new BGFieldListLong(items, "longs");
            new BGFieldListQuaternion(items, "quaternions");
            new BGFieldListString(items, "strings");
            new BGFieldListVector2(items, "vector2s");
            new BGFieldListVector3(items, "vector3s");
            new BGFieldListVector4(items, "vector4s");
            new BGFieldVector2(items, "vector2");
            new BGFieldVector3(items, "vector3");
            new BGFieldVector4(items, "vector4");
            new BGFieldQuaternion(items, "quaternion");
            new BGFieldColor(items, "color");
            new BGFieldBounds(items, "bounds");

            new BGFieldRelationSingle(heroes, "weapon", items);
            new BGFieldRelationMultiple(heroes, "items", items);
            // Both many-relations fields may point to rows of either meta, so a hero can refer to
            // another hero or to an item.
            var both = new List<BGMetaEntity> {items, heroes};
            new BGFieldManyRelationsSingle(heroes, "friendOrItem", both);
            new BGFieldManyRelationsMultiple(heroes, "friendsOrItems", both);
            new BGFieldNested(heroes, "bag", bag);
            // Kept so the bag loop can fill each slot's count.
            var count = new BGFieldInt(bag, "count");

            var names = new[] {"Sword", "Shield", "Potion"};
            for (var i = 0; i < names.Length; i++)
            {
                var item = items.NewEntity();
                item.Name = names[i];
                // The field is indexed by the row's index, and i + 1 gives the prices 10, 20 and
                // 30 in name order.
                price[item.Index] = 10 * (i + 1);
            }

            foreach (var name in new[] {"Ann", "Bob"})
            {
                // The two heroes get indexes 0 and 1, which the bag loop relies on through
                // heroes.GetEntity.
                heroes.NewEntity().Name = name;
            }

            for (var i = 0; i < 3; i++)
            {
                // i % 2 alternates the owner: slot1 and slot3 go to hero 0 and slot2 to hero 1, so
                // the first hero holds two slots.
                var slot = bag.NewEntity(heroes.GetEntity(i % 2));
                slot.Name = "slot" + (i + 1);
                // The slots get counts 1, 2 and 3.
                count[slot.Index] = i + 1;
            }

            return repo;
        }
    }
}
