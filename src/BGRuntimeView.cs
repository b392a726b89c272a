/*
 * Base for runtime GUI views, which draw themselves in Gui.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeView
    {
        public abstract void Gui();
    }
}
