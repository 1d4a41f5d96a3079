// Replacement of the Aquaivy framework's UnitySingleton, written from this project's calls.
using UnityEngine;

namespace Aquaivy.Unity
{
    /// <summary>
    /// The first one keeps itself across scene loads; a later one removes its own object at once,
    /// before its children wake.
    /// </summary>
    public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            if (Instance == null)
            {
                Instance = (T)this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                DestroyImmediate(gameObject);
            }
        }
    }
}
