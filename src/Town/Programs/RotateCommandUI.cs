/*
 * Creates a RotateCommand from the signed inspector angle, 30 by default, and lets typed whole
 * numbers replace it, negated when negation is set.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class RotateCommandUI : CommandUI, ISetValue1
    {
        public bool negation;
        public int angle = 30;

        protected override void Start()
        {
            base.Start();
            command = new RotateCommand(negation ? -angle : angle);
        }

        public void SetValue1(string value)
        {
            int newAngle = Convert.ToInt32(value);
            newAngle = negation ? -newAngle : newAngle;
            (command as RotateCommand).Angle = newAngle;
        }
    }
}
