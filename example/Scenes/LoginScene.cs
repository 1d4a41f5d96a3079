using Renlelor.Academy;
using Renlelor.Academy.Common;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// 02_Login: the phone and code fields and the buttons of LoginBehaviour.
    /// </summary>
    public static class LoginScene
    {
        public static void Build()
        {
            var root = Make.Canvas("Login");
            var login = root.AddComponent<LoginBehaviour>();
            Make.Set(login, "inputPhone", Make.Input("Phone", root.transform, 0, 100));
            Make.Set(login, "inputCode", Make.Input("Code", root.transform, -70, 20));
            Make.Button("RequestCode", root.transform, "获取验证码", login.RequestCode, 200, 20).gameObject.AddComponent<ClickAudioEffect>();
            Make.Button("Verify", root.transform, "登录", login.VerifyCode, 0, -80).gameObject.AddComponent<ClickAudioEffect>();
            Make.Button("Agreement", root.transform, "用户协议", login.OpenUserAgreementWeb, 0, -200).gameObject.AddComponent<ClickAudioEffect>();
        }
    }
}
