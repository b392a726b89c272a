/*
 * Gives keyboard focus to the control drawn between Start and End, once, when its popup first shows.
 */
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public class BGTransferFocus
    {
        private static int counter;
        private readonly string name = "BGTransferFocus" + ++counter;
        private bool transfer;

        public BGTransferFocus(bool transfer)
        {
            this.transfer = transfer;
        }

        public void Start()
        {
            GUI.SetNextControlName(name);
        }

        public void End()
        {
            if (!transfer) return;
            transfer = false;
            GUI.FocusControl(name);
        }
    }
}
