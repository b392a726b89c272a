/*
 * A row of a meta. Its index is its place among the meta's rows, -1 once it is deleted; its name is
 * the value of the meta's name field.
 */
namespace BansheeGz.BGDatabase
{
    public class BGEntity
    {
        public BGMetaEntity Meta { get; }
        public int Index { get; internal set; }
        public string MetaName => Meta.Name;

        public string Name
        {
            get => Meta.NameField[Index];
            set => Meta.NameField[Index] = value;
        }

        internal BGEntity(BGMetaEntity meta, int index)
        {
            Meta = meta;
            Index = index;
        }
    }
}
