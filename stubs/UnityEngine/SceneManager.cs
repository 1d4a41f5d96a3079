// Stand-in for the Unity engine for this project: UnityEngine.SceneManagement; EngineHost carries out the loads.

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single, Additive
}

public static class SceneManager
{
    public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

    /// <summary>
    /// Loads at the start of the next frame; null, with an error logged, for a scene with no builder.
    /// </summary>
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName, mode);
}
