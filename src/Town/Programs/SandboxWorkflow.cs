/*
 * Runs the image-target sandbox scene. At start it hides the shared banner and background, shows
 * the scan guide, disables input, and listens to every tracking handler. The first recognized
 * target enables input and attaches the model to that target, choosing the program by the
 * handler's position in the array. Later recognitions only hide the scan guide.
 */
using Vuforia;
using Renlelor.Academy.Programs;
using Renlelor.Common;
using System.Linq;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class SandboxWorkflow : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField]
        private GameObject scanGuide;

        [Header("Other")]
        [SerializeField]
        private GameObject inputManager;

        [SerializeField]
        private SandboxModelBehaviour model;



        [SerializeField]
        private MyVuforiaTrackableEventHandler[] vuforiaTrackableEventHandler;

        // Start is called before the first frame update
        void Start()
        {
            Academy.Banner.Instance?.Hide();
            Academy.Background.Instance?.Hide();
            
            scanGuide.SetActive(true);

            inputManager.SetActive(false);

            

            foreach (var e in vuforiaTrackableEventHandler)
            {
                e.TrackingFound += Handler_TrackingFound;
                e.TrackingLost += Handler_TrackingLost;
            }



        }



        /// <summary>
        /// Never reset, so the model is bound only once per scene.
        /// </summary>
        private bool firstCardRecognized = false;

        private void Handler_TrackingFound(object sender, TrackableBehaviour e)
        {
            if (firstCardRecognized == false)
            {
                firstCardRecognized = true;

                inputManager.SetActive(true);

                // IndexOf gives -1 when the found trackable's handler isn't in the array, and that
                // value is passed on to SetModelToProgram.
                var index = vuforiaTrackableEventHandler.ToList().IndexOf(e.GetComponent<MyVuforiaTrackableEventHandler>());

             
                


                model.parent = e.transform;
                model.SetModelToProgram(index);
            }

            scanGuide.SetActive(false);
        }

        private void Handler_TrackingLost(object sender, TrackableBehaviour e)
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }



}
