// Replacement of the Aquaivy framework's Transform extensions, written from this project's calls.
using UnityEngine;

namespace Aquaivy.Unity
{
    public static class TransformExtensions
    {
        public static void SetZ(this Transform transform, float z)
        {
            var position = transform.localPosition;
            position.z = z;
            transform.localPosition = position;
        }

        public static void SetRotationX(this Transform transform, float x)
        {
            var angles = transform.localEulerAngles;
            angles.x = x;
            transform.localEulerAngles = angles;
        }

        public static void SetRotationY(this Transform transform, float y)
        {
            var angles = transform.localEulerAngles;
            angles.y = y;
            transform.localEulerAngles = angles;
        }
    }
}
