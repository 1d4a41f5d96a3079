/*
 * Shared backdrop that other scenes' behaviours show or hide through the static Instance; Instance
 * is only set in Start, so callers that run before then see null.
 */
using UnityEngine;
using Renlelor.Common;

namespace Renlelor.Academy
{
    public class Background : TaskMonoBehaviour
    {
        [SerializeField]
        private GameObject background;

        public static Background Instance { get; private set; }

        private CanvasGroup canvasGroup;

        protected override void Start()
        {
            base.Start();

            Instance = this;

            canvasGroup = GetComponent<CanvasGroup>();
            // Forces full opacity so the canvas group never starts faded out.
            canvasGroup.alpha = 1f;
        }

        protected override void Update()
        {

        }

        public void Show()
        {
            background.SetActive(true);
        }

        public void Hide()
        {
            background.SetActive(false);
        }
    }
}
