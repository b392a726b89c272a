/*
 * The database: the repository of metas (tables) that the runtime editor lists. BGRepo.I is the
 * database the game runs on; a meta joins the repository it is made with.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
    public class BGRepo
    {
        public static BGRepo I { get; set; } = new BGRepo();

        private readonly List<BGMetaEntity> metas = new List<BGMetaEntity>();

        public void ForEachMeta(Action<BGMetaEntity> action) => metas.ForEach(action);

        internal void Add(BGMetaEntity meta) => metas.Add(meta);
    }
}
