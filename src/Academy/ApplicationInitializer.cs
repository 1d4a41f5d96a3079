/*
 * Bootstraps the app on its first frame: it logs the version, raises Executed, points WebService
 * at the server host, then asks this object's SceneLoader to load the login scene.
 */
using UnityEngine;
using Renlelor.Common;

namespace Renlelor.Academy
{
    internal class ApplicationInitializer : MonoBehaviour
    {
        public static bool Executed { get; private set; }

        private void Start()
        {
            Debug.Log("Application is running, version = " + Application.version);
            Executed = true;

            // 全局设置
            GlobalSetting.Init();

            var loader = GetComponent<SceneLoader>();
            loader.Load(SceneName.Login);
        }
    }
}
