/*
 * Creates the block's FireCommand in Start, copying shell and Force as they are at that moment.
 */
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class FireCommandUI : CommandUI
    {
        public GameObject shell;
        public int Force = 100;

        protected override void Start()
        {
            base.Start();
            command = new FireCommand { Shell = shell, Force = Force };
        }
    }
}
