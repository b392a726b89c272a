/*
 * The relation fields: a row of one meta, a list of rows of one meta, a row of any of several
 * metas, a list of rows of several metas, and the nested field, whose value for a row is the list
 * of the nested meta's rows that this row owns.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
    public class BGFieldRelationSingle : BGField<BGEntity>
    {
        public BGMetaEntity RelatedMeta { get; }

        public BGFieldRelationSingle(BGMetaEntity meta, string name, BGMetaEntity relatedMeta) : base(meta, name)
        {
            RelatedMeta = relatedMeta;
        }
    }

    public class BGFieldRelationMultiple : BGField<List<BGEntity>>
    {
        public BGMetaEntity RelatedMeta { get; }

        public BGFieldRelationMultiple(BGMetaEntity meta, string name, BGMetaEntity relatedMeta) : base(meta, name)
        {
            RelatedMeta = relatedMeta;
        }
    }

    public class BGFieldManyRelationsSingle : BGField<BGEntity>
    {
        public List<BGMetaEntity> RelatedMetas { get; }

        public BGFieldManyRelationsSingle(BGMetaEntity meta, string name, List<BGMetaEntity> relatedMetas) : base(meta, name)
        {
            RelatedMetas = relatedMetas;
        }
    }

    public class BGFieldManyRelationsMultiple : BGField<List<BGEntity>>
    {
        public List<BGMetaEntity> RelatedMetas { get; }

        public BGFieldManyRelationsMultiple(BGMetaEntity meta, string name, List<BGMetaEntity> relatedMetas) : base(meta, name)
        {
            RelatedMetas = relatedMetas;
        }
    }

    public class BGFieldNested : BGField<List<BGEntity>>
    {
        public BGMetaNested RelatedMeta { get; }
        public BGFieldRelationSingle OwnerRelation => RelatedMeta.OwnerRelation;

        public BGFieldNested(BGMetaEntity meta, string name, BGMetaNested relatedMeta) : base(meta, name)
        {
            RelatedMeta = relatedMeta;
        }

        /// <summary>The children are found through their owner relation, so they can not be set here.</summary>
        public override List<BGEntity> this[int entityIndex]
        {
            get
            {
                var owner = Meta.GetEntity(entityIndex);
                return RelatedMeta.FindEntities(entity => OwnerRelation[entity.Index] == owner);
            }
            set => throw new NotSupportedException("The rows of a nested field are set through their owner relation");
        }
    }
}
