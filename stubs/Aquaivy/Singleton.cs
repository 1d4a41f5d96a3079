// Replacement of the Aquaivy framework's Singleton, written from this project's calls.
using System;

namespace Aquaivy.Core.Common
{
    /// <summary>
    /// One instance of T, made on first use through its non-public constructor.
    /// </summary>
    public class Singleton<T> where T : class
    {
        private static readonly object gate = new object();
        private static T instance;

        public static T Instance
        {
            get
            {
                lock (gate)
                {
                    return instance ??= (T)Activator.CreateInstance(typeof(T), true);
                }
            }
        }
    }
}
