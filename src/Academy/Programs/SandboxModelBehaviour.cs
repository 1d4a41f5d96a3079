/*
 * Swaps which model is shown in the sandbox: choosing an index destroys the previous clone and
 * instantiates the chosen PlayerController template under parent as an active object. Reset
 * rebuilds the clone from the last index. No executor is attached here.
 */
using UnityEngine;
using Renlelor.Town.Programs;

namespace Renlelor.Academy.Programs
{
    public class SandboxModelBehaviour : MonoBehaviour
    {
        public Transform parent;

        public PlayerController[] models;

        PlayerController current;

        int currentIndex;

        public void SetModelToProgram(int index)
        {
            currentIndex = index;
            SetModelToProgram(models[index]);
        }

        public void SetModelToProgram(PlayerController model)
        {
            if (current != null)
            {
                Destroy(current.gameObject);
            }
            var model_object = Instantiate(model.gameObject, parent, false);
            model_object.SetActive(true);
            current = model_object.GetComponent<PlayerController>();
        }

        public void Reset()
        {
            SetModelToProgram(currentIndex);
        }
    }

}
