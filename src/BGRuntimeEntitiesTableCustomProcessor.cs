/*
 * Lets a game take over the drawing of cells: PreProcessor may draw a cell itself and return true,
 * and PostProcessor runs after a cell drawn the default way. With none registered, neither step
 * does anything.
 */
using System;

namespace BansheeGz.BGDatabase
{
    public static class BGRuntimeEntitiesTableCustomProcessor
    {
        public static Func<BGFieldCellContext, bool> PreProcessor;
        public static Action<BGFieldCellContext> PostProcessor;

        public static bool PreProcess(BGFieldCellContext context) => PreProcessor != null && PreProcessor(context);

        public static void PostProcess(BGFieldCellContext context) => PostProcessor?.Invoke(context);
    }
}
