// Replacement of the Aquaivy framework's GameManager, written from this project's calls.
using UnityEngine;

namespace Aquaivy.Unity
{
    /// <summary>
    /// Kept across scene loads; each frame it advances every live tween and task.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// The first one made; a later one leaves it be.
        /// </summary>
        public static GameManager Instance { get; private set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        private void Update()
        {
            if (Instance == this)
            {
                TaskLite.UpdateAll(Time.deltaTime * 1000f);
            }
        }
    }
}
