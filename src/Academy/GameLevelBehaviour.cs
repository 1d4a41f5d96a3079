/*
 * Sets up the shared banner and background for the level scene; each null-conditional call is
 * skipped when Banner or Background has not registered an Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlelor.Common;
using Renlelor.Town;

namespace Renlelor.Academy
{
    public class GameLevelBehaviour : TaskMonoBehaviour
    {
        protected override void Start()
        {
            Banner.Instance?.Show();
            Banner.Instance?.SetTitle("基地学园");
            Banner.Instance?.ShowMenuBack();
            Banner.Instance?.ShowMenuSetting();
            Background.Instance?.Show();
        }

        protected override void Update()
        {

        }
    }
}
