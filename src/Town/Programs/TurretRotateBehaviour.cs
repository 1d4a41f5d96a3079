/*
 * Turns a turret about its local up axis and tilts its barrel about its local right axis. It does
 * this either from stored joystick rates applied each physics step, or from absolute angles set
 * directly. Barrel pitch is held between BarrelRotateLimitMin and BarrelRotateLimitMax, which
 * default to -30 and 15 degrees; turret yaw has no limit.
 */
using UnityEngine;
using Aquaivy.Unity;
using Renlelor.Common;

namespace Renlelor.Town.Programs
{
    public class TurretRotateBehaviour : TaskMonoBehaviour
    {
        [Header("Turret 炮台")]
        public GameObject Turret;
        [SerializeField]
        private float TurretRotateSpeed = 90;
        [SerializeField]
        private bool TurretRotateReverse;

        [Header("Turret Rotate 炮管")]
        public GameObject Barrel;
        [SerializeField]
        private float BarrelRotateSpeed = 90;
        [SerializeField]
        private bool BarrelRotateReverse;
        [SerializeField]
        private float BarrelRotateLimitMin = -30;
        [SerializeField]
        private float BarrelRotateLimitMax = 15;


        private float turretRotate;
        private float barrelRotate;

        protected override void Start()
        {
        }

        public void TurretRotateInput(float input)
        {
            turretRotate = input;
        }

        public void BarrelRotateInput(float input)
        {
            barrelRotate = input;
        }

        protected override void Update()
        {

        }

        private void FixedUpdate()
        {
            // Rates become per-step degrees: input 1 at 90 degrees per second with a 0.02 step
            // gives 1.8, negated when the Reverse flag is set.
            float rotateTurretAngle = turretRotate * TurretRotateSpeed * Time.fixedDeltaTime * (TurretRotateReverse ? -1 : 1);
            RotateTurret(rotateTurretAngle);

            float rotateBarrelAngle = barrelRotate * BarrelRotateSpeed * Time.fixedDeltaTime * (BarrelRotateReverse ? -1 : 1);
            RotateBarrel(rotateBarrelAngle);
        }

        /// <summary>
        /// 绕炮台中心Y轴旋转
        /// </summary>
        /// <param name="angle">带正负号方向的度数 正数为顺时针旋转 负数为逆时针旋转</param>
        public void RotateTurret(float angle)
        {
            Turret.transform.Rotate(Vector3.up, angle);
        }

        /// <summary>
        /// 绕引导X轴旋转
        /// </summary>
        /// <param name="angle">带正负号方向的度数 正数为顺时针旋转 负数为逆时针旋转</param>
        public void RotateBarrel(float angle)
        {
            // Pitch is read as the inspector-style euler x from RotationUtils, which is what the
            // limits below are compared against.
            Vector3 localEuler = RotationUtils.GetInspectorRotationValueMethod(Barrel.transform);


            // The limits are checked before the step, so only further movement past a limit is
            // blocked and turning back is always allowed. A pitch of 14 with a 1.8 step still
            // rotates, ending at 15.8.
            if (localEuler.x <= BarrelRotateLimitMin)
            {
                if (angle < 0)
                {
                    return;
                }
            }

            if (localEuler.x >= BarrelRotateLimitMax)
            {
                if (angle > 0)
                {
                    return;
                }
            }

            Barrel.transform.Rotate(Vector3.right, angle);

        }

        public void SetTurretRotation(float rot_y)
        {
            Turret.transform.SetRotationY(rot_y);
        }

        public void SetBarrelRotation(float rot_x)
        {
            // Absolute angles are clamped: with the default limits, 40 sets the pitch to 15 and
            // -50 sets it to -30.
            if (rot_x <= BarrelRotateLimitMin)
            {
                Barrel.transform.SetRotationX(BarrelRotateLimitMin);
                return;
            }

            if (rot_x >= BarrelRotateLimitMax)
            {
                Barrel.transform.SetRotationX(BarrelRotateLimitMax);
                return;
            }

            Barrel.transform.SetRotationX(rot_x);
        }
    }
}
