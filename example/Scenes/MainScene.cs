using Renlelor.Academy;
using Renlelor.Academy.Common;
using Renlelor.Common;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// 03_Main: the courses; the sandbox and programming courses open their scenes, the others
    /// are not open yet.
    /// </summary>
    public static class MainScene
    {
        public static void Build()
        {
            var root = Make.Canvas("Main");
            var main = root.AddComponent<MainBehaviour>();
            var loader = root.AddComponent<SceneLoader>();
            var sandbox = Make.Button("Sandbox", root.transform, "沙盒", () => loader.Load(SceneName.Sandbox), -300, 0);
            Make.Set(main, "sandbox", sandbox);
            var program = Make.Button("Program", root.transform, "编程课程", () => loader.Load(SceneName.Program), -100, 0);
            var robot = Make.Button("Robot", root.transform, "机器人课程", () => main.Unopened("机器人课程"), 100, 0);
            var ai = Make.Button("AI", root.transform, "人工智能课程", () => main.Unopened("人工智能课程"), 300, 0);
            foreach (var button in new[] { sandbox, program, robot, ai })
            {
                button.gameObject.AddComponent<ClickAudioEffect>();
            }
        }
    }
}
