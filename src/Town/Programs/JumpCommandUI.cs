/*
 * Creates a JumpCommand and sets its Step from typed text; Convert.ToInt32 throws unless the text
 * is a whole number.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class JumpCommandUI : CommandUI, ISetValue1
    {
        protected override void Start()
        {
            base.Start();
            command = new JumpCommand();
        }

        public void SetValue1(string value)
        {
            (command as JumpCommand).Step = Convert.ToInt32(value);
        }
    }
}
