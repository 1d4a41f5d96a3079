// Stand-in for the Unity engine for this project: vectors, quaternions and Mathf.
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// No == or != is defined here, so two vectors can't be compared with those operators; Unity
/// defines them and treats vectors as equal within a small tolerance.
/// </summary>
public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) => vector.magnitude > maxLength ? vector.normalized * maxLength : vector;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

/// <summary>
/// As with Vector2, there is no == or != here, unlike Unity's tolerant comparison.
/// </summary>
public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Vector3(float x, float y) : this(x, y, 0)
    {
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    /// <summary>
    /// Unity's critically damped spring, without a speed limit, over Time.deltaTime.
    /// </summary>
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float deltaTime = Time.deltaTime;
        float omega = 2f / Mathf.Max(0.0001f, smoothTime);
        float x = omega * deltaTime;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = current - target;
        Vector3 temp = (currentVelocity + omega * change) * deltaTime;
        currentVelocity = (currentVelocity - omega * temp) * exp;
        Vector3 output = target + (change + temp) * exp;
        if (Dot(target - current, output - target) > 0)
        {
            output = target;
            currentVelocity = zero;
        }
        return output;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

    public string ToString(string format) => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture), z.ToString(format, CultureInfo.InvariantCulture));
}

/// <summary>
/// There is no == or != here; Unity's Quaternion has them and treats two rotations as equal when
/// their dot product is close to 1.
/// </summary>
public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>
    /// Turns z degrees about z, then x about x, then y about y: Unity's order.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z)
    {
        double h = Math.PI / 360;
        double sx = Math.Sin(x * h), cx = Math.Cos(x * h), sy = Math.Sin(y * h), cy = Math.Cos(y * h);
        double sz = Math.Sin(z * h), cz = Math.Cos(z * h);
        return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
            (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
    }

    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    /// <summary>
    /// The angles that Euler turns back into this rotation, each in 0..360.
    /// </summary>
    public Vector3 eulerAngles
    {
        get
        {
            double qx = x, qy = y, qz = z, qw = w;
            double sinX = Math.Clamp(2 * (qw * qx - qy * qz), -1, 1);
            if (Math.Abs(sinX) > 0.9999999)
            {
                return new Vector3(Degrees(Math.Asin(sinX)), Degrees(Math.Atan2(2 * (qw * qy - qx * qz), 1 - 2 * (qy * qy + qz * qz))), 0);
            }
            return new Vector3(Degrees(Math.Asin(sinX)), Degrees(Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy))),
                Degrees(Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz))));
        }
    }

    private static float Degrees(double radians)
    {
        double degrees = radians * 180 / Math.PI % 360;
        float result = (float)(degrees < 0 ? degrees + 360 : degrees);
        return result >= 360f ? 0f : result;
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Vector3 n = axis.normalized;
        double half = angle * Math.PI / 360;
        float s = (float)Math.Sin(half);
        return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q)
    {
        float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
        return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    internal Quaternion Normalized()
    {
        float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
        return n > 1e-6f ? new Quaternion(x / n, y / n, z / n, w / n) : identity;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        Vector3 t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
}

/// <summary>
/// Only these few Mathf members exist here; Unity's Mathf has many more, such as Min, Lerp and
/// Sqrt.
/// </summary>
public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
}
