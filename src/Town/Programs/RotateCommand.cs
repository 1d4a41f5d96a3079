/*
 * Turns the player about its local y axis by Angle over a 500-long linear tween, writing a pure y
 * rotation at each step, and completes when the tween ends.
 */
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class RotateCommand : Command
    {
        public RotateCommand(float angle)
        {
            Angle = angle;
        }

        public float Angle { get; set; }
        public override CommandType Type { get { return CommandType.Motion; } }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            // eulerAngles.y is read in the 0 to 360 range, so 350 plus 30 tweens up to 380, which
            // Quaternion.Euler treats as 20.
            var fromAngle = Player.transform.localRotation.eulerAngles.y;
            var toAngle = fromAngle + Angle;
            AddTween = TweenLite.To(fromAngle, toAngle, 500, Linear.EaseIn,
            (v) =>
            {
                Player.transform.localRotation = Quaternion.Euler(0, v, 0);
            }, () =>
            {
                ret.Complete();
            });
            return ret;
        }
    }
}
