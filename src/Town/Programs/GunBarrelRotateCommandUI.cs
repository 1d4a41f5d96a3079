/*
 * Creates a GunBarrelRotateCommand with the signed default angle and lets a typed value replace
 * it, keeping the sign flip that negation requests.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class GunBarrelRotateCommandUI : CommandUI, ISetValue1
    {
        public bool negation;
        public int angle = 45;

        protected override void Start()
        {
            base.Start();
            command = new GunBarrelRotateCommand(negation ? -angle : angle);
        }

        public void SetValue1(string value)
        {
            // Convert.ToInt32 throws on text that is not a whole number such as "12.5"; "30" with
            // negation set becomes -30.
            int newAngle = Convert.ToInt32(value);
            newAngle = negation ? -newAngle : newAngle;
            (command as GunBarrelRotateCommand).Angle = newAngle;
        }
    }
}
