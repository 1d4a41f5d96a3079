/*
 * Sets up the scanning scene. Start hides the banner and background, shows only the scan guide and
 * subscribes to every Vuforia trackable handler. The first target found chooses the model,
 * attaches it under that target's transform and opens the program UI, the model selector and the
 * mission with its steps reset. Each later detection only hides the scan guide again.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Renlelor.Academy;
using Renlelor.Academy.Programs;
using Renlelor.Common;

namespace Renlelor.Town.Programs
{
    public class ProgramWorkflow : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField]
        GameObject scanGuide;
        [SerializeField]
        GameObject program_ui;
        [SerializeField]
        GameObject model_select;
        [SerializeField]
        GameObject mission;

        [Header("Other")]
        [SerializeField]
        ModelBehaviour model;
        [SerializeField]
        MyVuforiaTrackableEventHandler[] vuforiaTrackableEventHandler;
        bool firstCardRecognized = false;

        void Start()
        {
            Banner.Instance?.Hide();
            Background.Instance?.Hide();

            scanGuide.SetActive(true);
            program_ui.SetActive(false);
            model_select.SetActive(false);
            mission.SetActive(false);

            foreach (var item in vuforiaTrackableEventHandler)
            {
                item.TrackingFound += Handler_TrackingFound;
                item.TrackingLost += Handler_TrackingLost;
            }
        }

        void Handler_TrackingFound(object sender, TrackableBehaviour e)
        {
            if (!firstCardRecognized)
            {
                firstCardRecognized = true;
                // The found handler's index in the inspector array selects the model, e.g. the
                // third handler gives 2; a handler missing from the array gives -1.
                int num = vuforiaTrackableEventHandler.ToList().IndexOf(e.GetComponent<MyVuforiaTrackableEventHandler>());
                model.parent = e.transform;
                model.SetModelToProgram(num);
                program_ui.SetActive(true);
                model_select.SetActive(true);
                mission.SetActive(true);
                mission.GetComponent<MissionController>().ResetStep();
            }

            scanGuide.SetActive(false);
        }

        void Handler_TrackingLost(object sender, TrackableBehaviour e)
        {

        }

        void Update()
        {
        }
    }
}
