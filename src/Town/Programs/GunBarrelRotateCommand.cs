/*
 * Tilts the turret's gun barrel by Angle from its current value, tweening the barrel rotation over
 * 500 with a linear ease. The result completes when the tween ends, or at once when no
 * TurretRotateBehaviour is attached or Angle leaves the angle unchanged.
 */
using Aquaivy.Unity;
using Renlelor.Common;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class GunBarrelRotateCommand : Command
    {
        public override CommandType Type { get { return CommandType.Motion; } }
        public GunBarrelRotateCommand(float angle)
        {
            Angle = angle;
        }

        public float Angle { get; set; }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            var turretBehaviour = Player.transform.GetComponent<TurretRotateBehaviour>();
            if (turretBehaviour != null)
            {
                // Starts from the barrel's x angle as the inspector shows it, e.g. 10 plus an
                // Angle of -45 tweens to -35.
                var fromAngle = RotationUtils.GetInspectorRotationValueMethod(turretBehaviour.Barrel.transform).x;
                var toAngle = fromAngle + Angle;
                if (fromAngle != toAngle)
                {
                    AddTween = TweenLite.To(fromAngle, toAngle, 500, Linear.EaseIn,
                    (v) =>
                    {
                        turretBehaviour.SetBarrelRotation(v);
                    }, () =>
                    {
                        ret.Complete();
                    });
                }
                else
                {
                    ret.Complete();
                }
            }
            else
            {
                ret.Complete();
            }
            return ret;
        }
    }
}
