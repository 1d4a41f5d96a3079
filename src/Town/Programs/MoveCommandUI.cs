/*
 * Creates a MoveCommand in Start and sets Step from typed text through Convert.ToSingle, so
 * decimals such as 1.5 are accepted.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class MoveCommandUI : CommandUI, ISetValue1
    {
        protected override void Start()
        {
            base.Start();
            command = new MoveCommand();
        }

        public void SetValue1(string value)
        {
            (command as MoveCommand).Step = Convert.ToSingle(value);
        }
    }
}
