/*
 * Converts two control values into scroll speeds for the left and right track textures, scaled by
 * trackSpeedCoefficient.
 */
using UnityEngine;
using Renlelor.Common;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// 履带的动画平面动画
    /// </summary>
    public class TrackMovementBehaviour : TaskMonoBehaviour
    {
        [SerializeField]
        private UVOffset trackLeft;
        [SerializeField]
        private UVOffset trackRight;

        public float trackSpeedCoefficient = 1.0f;

        protected override void Start()
        {
        }
        protected override void Update()
        {

        }


        public void Move(float horizontal,float vertical)
        {
            float H = horizontal;
            float V = vertical;

            float AbsH = Mathf.Abs(H);
            float AbsV = Mathf.Abs(V);

            float L = V - H;
            float R = H - V;

            // When |vertical| is under half of |horizontal|, both tracks get R; otherwise they get
            // opposite values, since R always equals -L. Horizontal 1 with vertical 0 gives 1 and
            // 1; horizontal 0.2 with vertical 1 gives left 0.8 and right -0.8.
            if (2.0f * AbsV < AbsH)
            {
                trackLeft.SpeedY = R;
                trackRight.SpeedY = R;
            }
            else
            {
                trackLeft.SpeedY = L;
                trackRight.SpeedY = R;
            }
            trackLeft.SpeedY = trackLeft.SpeedY * trackSpeedCoefficient;
            trackRight.SpeedY = trackRight.SpeedY * trackSpeedCoefficient;
        }

    }
}
