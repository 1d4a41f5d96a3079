// Replacement of the Aquaivy framework's TweenLite and easings, written from this project's calls.
using System;
using UnityEngine;

namespace Aquaivy.Unity
{
    /// <summary>
    /// Value at time t of a change c from b over duration d.
    /// </summary>
    public delegate float Easing(float t, float b, float c, float d);

    /// <summary>
    /// Eases a value from one end to the other over a duration in ms, run as a TaskLite.
    /// </summary>
    public class TweenLite
    {
        private TaskLite task;

        public static TweenLite To(float from, float to, float duration, Easing easing, Action<float> onUpdate, Action onComplete)
        {
            return Run(duration, onComplete, t => onUpdate?.Invoke(t >= duration ? to : easing(t, from, to - from, duration)));
        }

        public static TweenLite To(Vector3 from, Vector3 to, float duration, Easing easing, Action<Vector3> onUpdate, Action onComplete)
        {
            return Run(duration, onComplete, t => onUpdate?.Invoke(t >= duration ? to : new Vector3(
                easing(t, from.x, to.x - from.x, duration),
                easing(t, from.y, to.y - from.y, duration),
                easing(t, from.z, to.z - from.z, duration))));
        }

        private static TweenLite Run(float duration, Action onComplete, Action<float> step)
        {
            var tween = new TweenLite();
            tween.task = new TaskLite(elapsed =>
            {
                step(Math.Min(elapsed, duration));
                if (elapsed < duration || tween.task.Released)
                {
                    return false;
                }
                tween.task.Release();
                onComplete?.Invoke();
                return true;
            });
            return tween;
        }

        /// <summary>
        /// Stops the tween where it is, without completing it.
        /// </summary>
        public void Release()
        {
            task.Release();
        }
    }

    public static class Linear
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }
    }

    public static class Quadratic
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            t /= d;
            return -c * t * (t - 2) + b;
        }
    }

    public static class Cubic
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * (t * t * t + 1) + b;
        }
    }
}
