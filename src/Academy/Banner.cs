/*
 * Shared title bar with a title, a description and back and settings menu buttons, which each
 * scene's behaviour reaches through the static Instance. Start registers the instance and then
 * deactivates the object, so the bar stays hidden until some caller runs Show. Show reactivates it
 * and restores full alpha and interactivity.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlelor.Common;

namespace Renlelor.Academy
{
    public class Banner : TaskMonoBehaviour
    {
        [SerializeField]
        private Text textTitle;

        [SerializeField]
        private Text textDescribe;

        [SerializeField]
        private GameObject menu_back;

        [SerializeField]
        private GameObject menu_setting;

        public static Banner Instance { get; private set; }

        private CanvasGroup canvasGroup;

        protected override void Start()
        {
            base.Start();

            Instance = this;
            // Hidden right after registering; Instance still points at the inactive object, so
            // later Show calls can reach it.
            this.gameObject.SetActive(false);

            canvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void Update()
        {

        }

        public void SetTitle(string title)
        {
            textTitle.text = title;
        }

        public void SetDescribe(string desc)
        {
            textDescribe.text = desc;
        }

        public void ShowMenuBack()
        {
            menu_back.SetActive(true);
        }

        public void HideMenuBack()
        {
            menu_back.SetActive(false);
        }

        public void ShowMenuSetting()
        {
            menu_setting.SetActive(true);
        }

        public void HideMenuSetting()
        {
            menu_setting.SetActive(false);
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
