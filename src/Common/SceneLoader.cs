/*
 * Starts an asynchronous load of a named scene in Single mode, which replaces the scenes currently
 * open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlelor.Common
{
    public class SceneLoader : MonoBehaviour
    {
        public void Load(string sceneName)
        {
            SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }
    }
}
