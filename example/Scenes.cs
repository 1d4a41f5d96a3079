using Renlelor.Academy;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Registers each scene's builder under the scene's name, as the build settings list them.
    /// </summary>
    public static class Scenes
    {
        public static void RegisterAll()
        {
            EngineHost.RegisterScene(Host.FirstScene, StartScene.Build);
            EngineHost.RegisterScene(SceneName.Login, LoginScene.Build);
            EngineHost.RegisterScene(SceneName.Main, MainScene.Build);
            EngineHost.RegisterScene(SceneName.Sandbox, SandboxScene.Build);
            EngineHost.RegisterScene(SceneName.Program, ProgramScene.Build);
            EngineHost.RegisterScene("Assembly", CourseScenes.BuildAssembly);
            EngineHost.RegisterScene("GameLevel", CourseScenes.BuildGameLevel);
        }
    }
}
