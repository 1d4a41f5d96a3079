/*
 * Dims the program editor's code and command panels in response to ProgramManager's static events.
 * When a program starts, the code panel stops taking input and both panels' alpha is tweened from
 * 1 to 0. When the program stops, input returns and the alpha is tweened back to 1. A static
 * Instance exposes the show and hide calls for the editor object.
 */
using Aquaivy.Unity;
using System;
using UnityEngine;
using Renlelor.Academy.Programs;
using Renlelor.Common;

namespace Renlelor.Town.Programs
{
    public class ProgramUIBehaviour : TaskMonoBehaviour
    {
        public static ProgramUIBehaviour Instance;

        public CanvasGroup codeCanvasGroup;
        public CanvasGroup commandCanvasGroup;

        [SerializeField]
        private GameObject editor;

        protected override void Start()
        {
            base.Start();
            Instance = this;
            ProgramManager.ProgramStarted += ProgramManager_ProgramStarted;
            ProgramManager.ProgramStoped += ProgramManager_ProgramStoped;
        }

        private void ProgramManager_ProgramStarted(object sender, EventArgs e)
        {
            // Only the code panel's input is blocked; the command panel keeps its interactable
            // setting.
            codeCanvasGroup.interactable = false;

            // The third argument is 50 with a quadratic ease-in; each step writes the same alpha
            // to both panels, and the completion callback is empty.
            AddTween = TweenLite.To(1f, 0f, 50f,
            Quadratic.EaseIn,
            v =>
            {
                codeCanvasGroup.alpha = v;
                commandCanvasGroup.alpha = v;
            },
            () =>
            {
            });
        }

        private void ProgramManager_ProgramStoped(object sender, EventArgs e)
        {
            codeCanvasGroup.interactable = true;

            AddTween = TweenLite.To(0f, 1f, 50f,
            Quadratic.EaseIn,
            v =>
            {
                codeCanvasGroup.alpha = v;
                commandCanvasGroup.alpha = v;
            },
            () =>
            {
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The static events would otherwise keep calling these handlers after destruction.
            ProgramManager.ProgramStarted -= ProgramManager_ProgramStarted;
            ProgramManager.ProgramStoped -= ProgramManager_ProgramStoped;
        }

        public void ShowEditor()
        {
            editor?.SetActive(true);
        }

        public void HideEditor()
        {
            editor?.SetActive(false);
        }
    }
}
