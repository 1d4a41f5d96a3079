/*
 * Turns the turret of the player's TurretRotateBehaviour by Angle from its current local y angle
 * through a 500-long linear tween, passing each value to SetTurretRotation. Without that component
 * the result completes at once; unlike the barrel command, an Angle of 0 still runs the full
 * tween.
 */
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class TurretRotateCommand : Command
    {
        public TurretRotateCommand(float angle)
        {
            Angle = angle;
        }

        public float Angle { get; set; }
        public override CommandType Type { get { return CommandType.Motion; } }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            var turretBehaviour = Player.transform.GetComponent<TurretRotateBehaviour>();
            if (turretBehaviour != null)
            {
                var fromAngle = turretBehaviour.Turret.transform.localRotation.eulerAngles.y;
                var toAngle = fromAngle + Angle;
                AddTween = TweenLite.To(fromAngle, toAngle, 500, Linear.EaseIn,
                (v) =>
                {
                    turretBehaviour.SetTurretRotation(v);
                }, () =>
                {
                    ret.Complete();
                });
            }
            else
            {
                ret.Complete();
            }
            return ret;
        }
    }
}
