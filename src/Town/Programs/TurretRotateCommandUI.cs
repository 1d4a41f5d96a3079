/*
 * Creates a TurretRotateCommand with the signed default of 45 and replaces Angle from typed text,
 * flipping the sign when negation is set; non-integer text makes Convert.ToInt32 throw.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class TurretRotateCommandUI : CommandUI, ISetValue1
    {
        public bool negation;
        public int angle = 45;

        protected override void Start()
        {
            base.Start();
            command = new TurretRotateCommand(negation ? -angle : angle);
        }

        public void SetValue1(string value)
        {
            int newAngle = Convert.ToInt32(value);
            newAngle = negation ? -newAngle : newAngle;
            (command as TurretRotateCommand).Angle = newAngle;
        }
    }
}
