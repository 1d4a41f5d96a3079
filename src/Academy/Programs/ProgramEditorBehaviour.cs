/*
 * Swaps the play and stop buttons when ProgramManager's static events fire: play is hidden while a
 * program runs and shown again after it ends.
 */
using System;
using UnityEngine;

namespace Renlelor.Academy.Programs
{
    public class ProgramEditorBehaviour : MonoBehaviour
    {
        public GameObject btnPlay;
        public GameObject btnStop;

        void Start()
        {
            ProgramManager.ProgramStarted += ProgramManager_ProgramStarted;
            ProgramManager.ProgramStoped += ProgramManager_ProgramStoped;
        }

        private void ProgramManager_ProgramStarted(object sender, EventArgs e)
        {
            this.btnPlay.SetActive(false);
            this.btnStop.SetActive(true);
        }

        private void ProgramManager_ProgramStoped(object sender, EventArgs e)
        {
            this.btnPlay.SetActive(true);
            this.btnStop.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // The events are static and outlive this object, so the handlers are removed here to
            // stop calls reaching a destroyed component.
            ProgramManager.ProgramStarted -= ProgramManager_ProgramStarted;
            ProgramManager.ProgramStoped -= ProgramManager_ProgramStoped;
        }
    }
}
