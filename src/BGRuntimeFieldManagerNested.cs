/*
 * Edits a field holding the list of child entities owned by one parent row. The cell button shows
 * the child count. A click pushes a full entity table for the child meta onto the editor's screen
 * stack, filtered to this parent's children, and the table's back button pops it. Rows added from
 * that screen are created with the parent row as owner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    //------------------------- field
    [BGRuntimeFieldManager.BGFieldManager(FieldType = typeof(BGFieldNested))]
    public class BGRuntimeFieldManagerNested : BGRuntimeFieldManagerWithButton<BGFieldNested>
    {
        protected override string GetButtonText(BGFieldNested fieldTyped, int entityIndex)
        {
            var list = fieldTyped[entityIndex];
            return list != null && list.Count > 0 ? $"{list.Count} objects" : "[None]";
        }

        protected override void OnClick(BGFieldNested field, int entityIndex, BGFieldCellContext context)
        {
            BGRuntimeDatabaseEditor.Push(new NestedTable(field, entityIndex, context).Gui);
        }

        //---------------------------------- showing nested table
        private class NestedTable : BGRuntimeEntitiesTable
        {
            private readonly BGFieldNested field;

            public NestedTable(BGFieldNested field, int entityIndex, BGFieldCellContext cellContext):base(cellContext.context)
            {
                Current = field.RelatedMeta;
                this.field = field;
                provider.Add(new NestedFilter(field, entityIndex));
                //we should remove related field
                for (var i = 0; i < columns.Count; i++)
                {
                    // Drops the column for the owner relation, since every shown row has the same
                    // owner. Only the first match is removed, and the loop breaks right after, so
                    // RemoveAt never shifts an index still to be visited.
                    var fieldColumn = columns[i] as FieldColumn;
                    if (fieldColumn == null || !Equals(fieldColumn.Field,field.OwnerRelation)) continue;
                    columns.RemoveAt(i);
                    break;
                }

                OnAdd = () =>
                {
                    // Adding does nothing without a current meta; otherwise the new child is
                    // created under the parent entity at entityIndex.
                    if (Current == null) return;
                    ((BGMetaNested)Current).NewEntity(field.Meta.GetEntity(entityIndex));
                };
            }



            protected override void TopLeftButton()
            {
                // Labelled with the parent meta's name; clicking it returns to the previous
                // screen.
                if (GUILayout.Button("<< " + field.Meta.Name,context.guiCustomization.GetToolbarStyle(BGRuntimeStyle.Button), GUILayout.Width(140)))
                    BGRuntimeDatabaseEditor.Pop();
            }
        }

        //---------------------------------- filter only nested entities
        private class NestedFilter : BGRuntimeEntityFilterI
        {
            private readonly BGFieldNested field;
            private readonly int entityIndex;

            public NestedFilter(BGFieldNested field, int entityIndex)
            {
                this.field = field;
                this.entityIndex = entityIndex;
            }

            public void Filter(List<BGEntity> list)
            {
                var related = field[entityIndex];
                // A null child list gives an empty set, so every entity is removed. The HashSet
                // keeps each Contains check constant-time.
                var hashSet = related == null ? new HashSet<BGEntity>() : new HashSet<BGEntity>(related);
                list.RemoveAll(entity => !hashSet.Contains(entity));
            }

            public bool RequireSortedList => false;

            public event System.Action OnChange;
        }
    }
}
