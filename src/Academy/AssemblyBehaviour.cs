/*
 * On start, sets the shared banner's title, shows its back and settings buttons, and shows the
 * shared background; the calls are not null-checked, so Banner and Background must already have
 * set their Instance.
 */
using Aquaivy.Unity;
using UnityEngine;
using Renlelor.Academy.Programs;
using Renlelor.Common;

namespace Renlelor.Academy
{
    public class AssemblyBehaviour : TaskMonoBehaviour
    {
        protected override void Start()
        {
            Banner.Instance.Show();
            Banner.Instance.SetTitle("基地学园");
            Banner.Instance.ShowMenuBack();
            Banner.Instance.ShowMenuSetting();
            Background.Instance.Show();
        }

        protected override void Update()
        {

        }
    }
}
