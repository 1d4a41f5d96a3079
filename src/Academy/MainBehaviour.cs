/*
 * Sets up the main scene's shared banner with no back button and with the settings button shown,
 * shows the background, and offers Unopened, which shows a toast with the given feature name.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlelor.Common;

namespace Renlelor.Academy
{
    internal class MainBehaviour : TaskMonoBehaviour
    {
        [SerializeField]
        private Button sandbox;

        protected override void Start()
        {
            base.Start();

            Banner.Instance?.Show();
            Banner.Instance?.SetTitle("启航学园");
            Banner.Instance?.HideMenuBack();
            Banner.Instance?.ShowMenuSetting();
            Background.Instance?.Show();
        }

        public void Unopened(string name)
        {
            Toast.Show(name + "暂未开放", 3000);
        }
    }
}
