// Replacement of the Aquaivy framework's TaskLite and DelayTask, written from this project's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Aquaivy.Unity
{
    /// <summary>
    /// A step run every frame with the milliseconds since the task began, until it returns true.
    /// </summary>
    public class TaskLite
    {
        private static readonly List<TaskLite> live = new List<TaskLite>();

        private readonly Func<float, bool> step;
        private double elapsed;

        public TaskLite(Func<float, bool> step)
        {
            this.step = step;
            live.Add(this);
        }

        internal bool Released { get; private set; }

        public void Release()
        {
            Released = true;
            live.Remove(this);
        }

        /// <summary>
        /// Called by GameManager each frame; a task added during the frame starts at the next one.
        /// </summary>
        internal static void UpdateAll(float ms)
        {
            foreach (var task in live.ToArray())
            {
                if (task.Released)
                {
                    continue;
                }
                task.elapsed += ms;
                try
                {
                    if (task.step((float)task.elapsed))
                    {
                        task.Release();
                    }
                }
                catch (Exception e)
                {
                    task.Release();
                    Debug.LogError(e.GetType().Name + ": " + e.Message);
                }
            }
        }
    }

    public class DelayTask
    {
        private TaskLite task;

        public object Tag { get; private set; }

        public static DelayTask Invoke(Action action, int delay, object tag = null)
        {
            var delayTask = new DelayTask { Tag = tag };
            delayTask.task = new TaskLite(elapsed =>
            {
                if (elapsed < delay)
                {
                    return false;
                }
                action?.Invoke();
                return true;
            });
            return delayTask;
        }

        public void Release()
        {
            task.Release();
        }
    }
}
