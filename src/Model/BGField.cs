/*
 * A field of a meta: one value per row, read and written by row index. BGField<T> keeps the values
 * typed; ToString gives a value as text, a related row as its name and a list as its items joined
 * with ", ".
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BansheeGz.BGDatabase
{
    public abstract class BGField
    {
        public string Name { get; }
        public BGMetaEntity Meta { get; }

        protected BGField(BGMetaEntity meta, string name)
        {
            Meta = meta;
            Name = name;
            meta.Add(this);
        }

        public abstract object GetValue(int entityIndex);
        public abstract void SetValue(int entityIndex, object value);

        public string ToString(int entityIndex) => ToText(GetValue(entityIndex));

        private static string ToText(object value)
        {
            switch (value)
            {
                case BGEntity entity: return entity.Name;
                case string text: return text;
                case IEnumerable items: return string.Join(", ", items.Cast<object>().Select(ToText));
                default: return value?.ToString();
            }
        }

        internal abstract void OnEntityAdded();
        internal abstract void OnEntityDeleted(int entityIndex);

        /// <summary>Clears every reference to a deleted row.</summary>
        internal abstract void Forget(BGEntity deleted);
    }

    public abstract class BGField<T> : BGField
    {
        private readonly List<T> values = new List<T>();

        protected BGField(BGMetaEntity meta, string name) : base(meta, name)
        {
            for (var i = 0; i < meta.CountEntities; i++) OnEntityAdded();
        }

        /// <summary>The value a new row starts with.</summary>
        protected virtual T DefaultValue => default;

        public virtual T this[int entityIndex]
        {
            get => values[entityIndex];
            set => values[entityIndex] = value;
        }

        public override object GetValue(int entityIndex) => this[entityIndex];
        public override void SetValue(int entityIndex, object value) => this[entityIndex] = (T) value;

        internal override void OnEntityAdded() => values.Add(DefaultValue);
        internal override void OnEntityDeleted(int entityIndex) => values.RemoveAt(entityIndex);

        internal override void Forget(BGEntity deleted)
        {
            for (var i = 0; i < values.Count; i++)
            {
                if (values[i] is BGEntity entity && entity == deleted) values[i] = default;
                else if (values[i] is List<BGEntity> list) list.Remove(deleted);
            }
        }
    }
}
