/*
 * In Awake, immediately destroys this whole GameObject, including its required GameManager,
 * whenever ApplicationInitializer.Executed is already true.
 */
using Aquaivy.Unity;
using Renlelor.Academy;
using UnityEngine;

namespace Renlelor.Town.Common
{
    [RequireComponent(typeof(GameManager))]
    class GameManagerRepeatabilityCheck : MonoBehaviour
    {
        private void Awake()
        {
            if (ApplicationInitializer.Executed)
            {
                DestroyImmediate(gameObject, true);
            }
        }

    }

}
