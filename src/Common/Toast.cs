/*
 * Shows a short-lived text notice through static Show and Hide, which forward to the instance set
 * in Awake. Show sets the text, cancels any running animations and any pending auto-hide, fades
 * the notice in and slides it up, and schedules Hide after the given duration. Hide fades and
 * slides it out and deactivates the object when the slide ends.
 */
using Aquaivy.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Common
{
    public class Toast : TaskMonoBehaviour
    {
        [Header("Toast")]
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private Text toastText;

        private static Toast instance;

        private void Awake()
        {
            instance = this;
            instance.gameObject.SetActive(false);
        }

        public static void Show(string content, int duration = 3000)
        {
            instance.ShowInternal(content, duration);
        }

        public static void Hide()
        {
            instance.HideInternal();
        }

        private void ShowInternal(string content, int duration = 3000)
        {
            toastText.text = content;
            this.gameObject.SetActive(true);

            // This also cancels the previous auto-hide delay, so each Show gets its full duration:
            // two Shows 1000 apart hide 3000 after the second.
            ReleaseAllTasks();

            AddTween = TweenLite.To(0, 1, 300, Linear.EaseIn, v =>
            {
                canvasGroup.alpha = v;
            }, null);

            AddTween = TweenLite.To(-50, 0, 300, Cubic.EaseOut, v =>
            {
                transform.localPosition = new Vector3(0, v, 0);
            }, null);
            AddDelay = DelayTask.Invoke(() =>
            {
                Hide();
            }, duration, null);
        }

        private void HideInternal()
        {
            AddTween = TweenLite.To(1, 0, 300, Linear.EaseIn, v =>
            {
                canvasGroup.alpha = v;
            }, null);

            // The object is deactivated only in the slide's completion callback, after it reaches
            // y -50.
            AddTween = TweenLite.To(0, -50, 300, Cubic.EaseOut, v =>
            {
                transform.localPosition = new Vector3(0, v, 0);
            }, () =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
