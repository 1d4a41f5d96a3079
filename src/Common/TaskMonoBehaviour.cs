/*
 * Base component that collects the tweens, delays and tasks given to its write-only Add properties
 * and releases them all together, on request or when the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Aquaivy.Unity;

namespace Renlelor.Common
{
    public class TaskMonoBehaviour : MonoBehaviour
    {
        protected List<TweenLite> allTweens = new List<TweenLite>();
        protected List<DelayTask> allDelays = new List<DelayTask>();
        protected List<TaskLite> allTasks = new List<TaskLite>();

        public TweenLite AddTween { set { allTweens.Add(value); } }
        public DelayTask AddDelay { set { allDelays.Add(value); } }
        public TaskLite AddTask { set { allTasks.Add(value); } }

        protected virtual void Start()
        { }

        protected virtual void Update()
        { }

        /// <summary>
        /// Overrides must call base.OnDestroy, or the release on destroy is lost.
        /// </summary>
        protected virtual void OnDestroy()
        {
            ReleaseAllTasks();
        }

        /// <summary>
        /// Released items stay in the lists, so each later call releases them again.
        /// </summary>
        public void ReleaseAllTasks()
        {
            allTweens.ForEach(o => o.Release());
            allDelays.ForEach(o => o.Release());
            allTasks.ForEach(o => o.Release());
        }
    }
}
