/*
 * Lets the user choose one of several model templates to program. Awake adds a ProgramExecutor to
 * each template. Choosing an index destroys the previous live copy, instantiates the chosen
 * template under parent and hands its executor to ProgramManager. Reset rebuilds the copy from the
 * last chosen index.
 */
using UnityEngine;
using Renlelor.Town.Programs;

namespace Renlelor.Academy.Programs
{
    public class ModelBehaviour : MonoBehaviour
    {
        public Transform parent;

        public PlayerController[] modelPlayerControllers;

        ProgramExecutor[] models;

        ProgramExecutor current;

        int currentIndex;

        void Awake()
        {

            models = new ProgramExecutor[modelPlayerControllers.Length];
            for (int i = 0; i < modelPlayerControllers.Length; i++)
            {
                models[i] = modelPlayerControllers[i].gameObject.AddComponent<ProgramExecutor>();
            }
        }

        public void SetModelToProgram(int index)
        {
            currentIndex = index;
            SetModelToProgram(models[index]);
        }

        public void SetModelToProgram(ProgramExecutor executor)
        {
            if (current != null)
            {
                Destroy(current.gameObject);
            }
            // The clone carries the added ProgramExecutor, so GetComponent returns the clone's own
            // executor rather than the template's.
            var model_object = Instantiate(executor.gameObject, parent, false);
            model_object.SetActive(true);
            current = model_object.GetComponent<ProgramExecutor>();
            ProgramManager.Instance.SetProgramExecutor(current);
        }

        public void Reset()
        {
            SetModelToProgram(currentIndex);
        }
    }
}
