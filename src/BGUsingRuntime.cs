/*
 * Scoped GUI state for a using block.
 */
using System;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public static class BGUsingRuntime
    {
        /// <summary>
        /// When disable is true, GUI.enabled is off until the returned scope is disposed, and then
        /// comes back as it was.
        /// </summary>
        public static IDisposable DisableGUI(bool disable) => new GuiEnabledScope(disable);

        private sealed class GuiEnabledScope : IDisposable
        {
            private readonly bool wasEnabled = GUI.enabled;

            public GuiEnabledScope(bool disable)
            {
                if (disable) GUI.enabled = false;
            }

            public void Dispose() => GUI.enabled = wasEnabled;
        }
    }
}
