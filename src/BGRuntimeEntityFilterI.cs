/*
 * A step that cuts the entities table's rows. A filter that RequireSortedList runs after sorting.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
    public interface BGRuntimeEntityFilterI
    {
        void Filter(List<BGEntity> list);

        bool RequireSortedList { get; }

        event Action OnChange;
    }
}
