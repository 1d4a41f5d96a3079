/*
 * Reads a transform's local Euler angles in its own rotation order by reflecting on Transform's
 * non-public rotationOrder property and GetLocalEulerAngles method. It formats the resulting
 * Vector3 as text and then parses the three numbers back.
 */
using System.Reflection;
using UnityEngine;

namespace Renlelor.Common
{
    public static class RotationUtils
    {
        public static Vector3 GetInspectorRotationValueMethod(Transform transform)
        {
            System.Type transformType = transform.GetType();

            // If either non-public member cannot be found, reflection returns null and the next
            // line throws.
            PropertyInfo rotationOrderProperty = transformType.GetProperty("rotationOrder", BindingFlags.NonPublic | BindingFlags.Instance);
            object rotationOrder = rotationOrderProperty.GetValue(transform, null);
            MethodInfo getLocalEulerAnglesMethod = transformType.GetMethod("GetLocalEulerAngles", BindingFlags.NonPublic | BindingFlags.Instance);
            // "R" is round-trip formatting, so the text keeps enough digits to parse back to the
            // same floats.
            string eulerAnglesStr = ((Vector3)getLocalEulerAnglesMethod.Invoke(transform, new object[] { rotationOrder })).ToString("R");
            // Strips the parentheses from the Vector3 text before splitting on commas, e.g. "(0,
            // 90.5, 0)" becomes "0, 90.5, 0".
            eulerAnglesStr = eulerAnglesStr.Remove(0, 1);
            eulerAnglesStr = eulerAnglesStr.Remove(eulerAnglesStr.Length - 1, 1);
            string[] splitValue = eulerAnglesStr.Split(',');

            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            // float.Parse accepts the space that follows each comma, so " 90.5" parses to 90.5.
            return new Vector3(float.Parse(splitValue[0], invariant), float.Parse(splitValue[1], invariant), float.Parse(splitValue[2], invariant));
        }
    }
}
