/*
 * A meta is a table: rows (entities) in order and fields, each of which holds one value per row.
 * Every meta has its name field. Adding a row adds a value to each field; deleting one drops its
 * values, renumbers the rows after it and clears the relations that pointed at it. A nested meta's
 * rows belong to rows of another meta, through its owner relation.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
    public class BGMetaEntity
    {
        private readonly BGRepo repo;
        private readonly List<BGEntity> entities = new List<BGEntity>();
        private readonly List<BGField> fields = new List<BGField>();

        public string Name { get; }
        public BGFieldEntityName NameField { get; }
        public int CountEntities => entities.Count;

        public BGMetaEntity(BGRepo repo, string name)
        {
            this.repo = repo;
            Name = name;
            repo.Add(this);
            NameField = new BGFieldEntityName(this, "name");
        }

        internal void Add(BGField field) => fields.Add(field);

        public void ForEachField(Action<BGField> action) => fields.ForEach(action);

        public BGEntity GetEntity(int index) => entities[index];

        /// <summary>A new list of the rows that pass the filter (all rows without one), in row order.</summary>
        public List<BGEntity> FindEntities(Predicate<BGEntity> filter = null)
        {
            return filter == null ? new List<BGEntity>(entities) : entities.FindAll(filter);
        }

        public BGEntity NewEntity()
        {
            var entity = new BGEntity(this, entities.Count);
            entities.Add(entity);
            fields.ForEach(field => field.OnEntityAdded());
            return entity;
        }

        public void DeleteEntity(BGEntity entity)
        {
            var index = entity.Index;
            entities.RemoveAt(index);
            fields.ForEach(field => field.OnEntityDeleted(index));
            for (var i = index; i < entities.Count; i++) entities[i].Index = i;
            entity.Index = -1;
            repo.ForEachMeta(meta => meta.ForEachField(field => field.Forget(entity)));
        }
    }

    public class BGMetaNested : BGMetaEntity
    {
        /// <summary>The field that points at each row's owner.</summary>
        public BGFieldRelationSingle OwnerRelation { get; }

        public BGMetaNested(BGRepo repo, string name, BGMetaEntity owner) : base(repo, name)
        {
            OwnerRelation = new BGFieldRelationSingle(this, "owner", owner);
        }

        public BGEntity NewEntity(BGEntity owner)
        {
            var entity = NewEntity();
            OwnerRelation[entity.Index] = owner;
            return entity;
        }
    }
}
