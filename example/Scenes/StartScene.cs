using Aquaivy.Unity;
using NameSpace_SystemInfoPrinter;
using NameSpace_VerificationCode;
using Renlelor.Academy;
using Renlelor.Common;
using Renlelor.Town.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The first scene: the GameManager object and CommonUI with what every screen shares.
    /// </summary>
    public static class StartScene
    {
        public static void Build()
        {
            var manager = new GameObject("GameManager");
            manager.AddComponent<GameManager>();
            manager.AddComponent<GameManagerRepeatabilityCheck>();
            manager.AddComponent<ApplicationInitializer>();
            manager.AddComponent<SceneLoader>();
            manager.AddComponent<SystemInfoPrinter>();
            manager.AddComponent<VerificationCode>();

            var common = Make.Canvas("CommonUI");
            common.AddComponent<CommonUI>();

            var background = Make.Ui("Background", common.transform);
            background.AddComponent<CanvasGroup>();
            var image = Make.Ui("Image", background.transform, 0, 0, Screen.width, Screen.height);
            image.AddComponent<UnityEngine.UI.Image>();
            Make.Set(background.AddComponent<Background>(), "background", image);

            var banner = Make.Ui("Banner", common.transform, 0, 320, Screen.width, 80);
            banner.AddComponent<CanvasGroup>();
            var back = Make.Button("Back", banner.transform, "返回", null, -580, 0);
            var loader = back.gameObject.AddComponent<SceneLoader>();
            back.onClick.AddListener(() => loader.Load(SceneName.Main));
            var setting = Make.Button("Setting", banner.transform, "设置", null, 580, 0);
            var component = banner.AddComponent<Banner>();
            Make.Set(component, "textTitle", Make.Text("Title", banner.transform, "", 0, 10));
            Make.Set(component, "textDescribe", Make.Text("Describe", banner.transform, "", 0, -20));
            Make.Set(component, "menu_back", back.gameObject);
            Make.Set(component, "menu_setting", setting.gameObject);

            var toast = Make.Ui("Toast", common.transform, 0, 0, 400, 60);
            var toastComponent = toast.AddComponent<Toast>();
            Make.Set(toastComponent, "canvasGroup", toast.AddComponent<CanvasGroup>());
            Make.Set(toastComponent, "toastText", Make.Text("Text", toast.transform, ""));

            var box = Make.Ui("MessageBox", common.transform, 0, 0, 600, 400);
            var boxComponent = box.AddComponent<MessageBox>();
            Make.Set(boxComponent, "canvasGroup", box.AddComponent<CanvasGroup>());
            Make.Set(boxComponent, "messageBoxText", Make.Text("Text", box.transform, ""));
            Make.Set(boxComponent, "buttonYes", Make.Button("Yes", box.transform, "确定", null));
            Make.Set(boxComponent, "buttonNo", Make.Button("No", box.transform, "取消", null, 120, -150));
        }
    }
}
