/*
 * Creates a MoveWithSpeedTimeCommand and feeds its two typed inputs into it: the first sets Speed
 * and the second sets Time.
 */
using System;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class MoveWithSpeedTimeCommandUI : CommandUI, ISetValue1, ISetValue2
    {
        protected override void Start()
        {
            base.Start();
            command = new MoveWithSpeedTimeCommand();
        }

        public void SetValue1(string value)
        {
            (command as MoveWithSpeedTimeCommand).Speed = Convert.ToSingle(value);
        }

        /// <summary>
        /// Time drives both the distance and the duration of the move.
        /// </summary>
        public void SetValue2(string value)
        {
            (command as MoveWithSpeedTimeCommand).Time = Convert.ToSingle(value);
        }
    }
}
