/*
 * Shows a text box with a Yes button and an optional No button through static Show and Hide, which
 * forward to the instance set in Awake. Show lays out the buttons, stores the callbacks, then
 * fades the box in and slides it up; a click runs that button's callback and then hides the box.
 * Tweens go through the inherited AddTween setter so that ReleaseAllTasks can cancel them.
 */
using Aquaivy.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Common
{
    public class MessageBox : TaskMonoBehaviour
    {
        [Header("Message Box")]
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private Text messageBoxText;
        [SerializeField]
        private Button buttonYes;
        [SerializeField]
        private Button buttonNo;

        private static MessageBox instance;
        private Action yesAction;
        private Action noAction;

        private void Awake()
        {
            // Show and Hide need this to have run first, since both go through the static
            // instance.
            instance = this;
            // Starts hidden until Show activates it.
            instance.gameObject.SetActive(false);
            buttonYes.onClick.AddListener(OnYesClick);
            buttonNo.onClick.AddListener(OnNoClick);
        }

        /// <summary>
        /// The callback runs before the hide animation starts.
        /// </summary>
        private void OnYesClick()
        {
            yesAction?.Invoke();
            Hide();
        }

        private void OnNoClick()
        {
            noAction?.Invoke();
            Hide();
        }

        public static void Show(string content, Action yes = null, Action no = null)
        {
            instance.ShowInternal(content, yes, no);
        }

        public static void Hide()
        {
            instance.HideInternal();
        }

        private void ShowInternal(string content, Action yes, Action no)
        {
            // With a No callback both buttons show and Yes moves left to x -120; without one, No
            // is hidden and Yes is centred at x 0.
            if (no != null)
            {
                buttonYes.transform.localPosition = new Vector3(-120, -150);
                buttonNo.gameObject.SetActive(true);
            }
            else
            {
                buttonYes.transform.localPosition = new Vector3(0, -150);
                buttonNo.gameObject.SetActive(false);
            }

            yesAction = yes;
            noAction = no;

            messageBoxText.text = content;
            this.gameObject.SetActive(true);

            // A hide still running would deactivate the box when its slide-out ends.
            ReleaseAllTasks();

            AddTween = TweenLite.To(0, 1, 300, Linear.EaseIn, v =>
            {
                canvasGroup.alpha = v;
            }, null);

            // Runs beside the fade: y goes from -50 to 0 over the same 300 duration while alpha
            // goes from 0 to 1.
            AddTween = TweenLite.To(-50, 0, 300, Cubic.EaseOut, v =>
            {
                transform.localPosition = new Vector3(0, v, 0);
            }, null);
        }

        private void HideInternal()
        {
            AddTween = TweenLite.To(1, 0, 300, Linear.EaseIn, v =>
            {
                canvasGroup.alpha = v;
            }, null);

            // Only the slide's completion callback deactivates the object, after the box has moved
            // back down to y -50.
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
