/*
 * Drives the login scene. RequestCode asks the server to send a code to the entered phone number,
 * and VerifyCode checks that code; on success it saves the response locally and loads the main
 * scene. When saved data exists at start, Login reuses the stored phone number and token to sign
 * in without a code. Server results arrive through WebService callbacks, and failures show a
 * toast.
 */
using UnityEngine;
using UnityEngine.UI;
using WebApi.Model;
using Renlelor.Common;

namespace Renlelor.Academy
{
    internal class LoginBehaviour : TaskMonoBehaviour
    {
        [SerializeField]
        private InputField inputPhone;
        [SerializeField]
        private InputField inputCode;

        protected override void Start()
        {
            base.Start();
            Banner.Instance.SetTitle("登录/注册");
            Banner.Instance.Show();
            Banner.Instance.HideMenuBack();
            BgmManager.Instance.Play("Audios/BGM/BGMofDemo.mp3", 0.1f);

            // Auto-login on entry whenever the saved file exists and parses to a non-null
            // response.
            if(Aquaivy.Core.Common.Singleton<LoginPersistentController>.Instance.HasData)
            {
                Login();
            }
        }

        public void RequestCode()
        {
            // The success callback is empty; only a failure gives the user feedback.
            WebService.RequestCode(new RequestCodeRequestData { PhoneNumber = inputPhone.text },
                response =>
                {
                },
                error =>
                {
                    Toast.Show("获取验证码失败 " + error, 3000);
                });
        }

        public void VerifyCode()
        {
            WebService.VerifyCode(new VerifyCodeRequestData { PhoneNumber = inputPhone.text, Code = inputCode.text },
                response =>
                {
                    // Only Success saves the response and changes scene; CodeError shows a toast,
                    // and any other result value does nothing.
                    if (response.Result == LoginAuthResult.Success)
                    {
                        Aquaivy.Core.Common.Singleton<LoginPersistentController>.Instance.SaveData(response);
                        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SceneName.Main);
                    }
                    else if(response.Result == LoginAuthResult.CodeError)
                    { 
                        Toast.Show("验证码错误 ", 3000);
                    }
                },
                error =>
                {
                    Toast.Show("验证码错误 " + error, 3000);
                });
        }

        public void Login()
        {
            // Reads the saved file afresh; this is null when the file is missing or its JSON
            // cannot be parsed.
            var local = Aquaivy.Core.Common.Singleton<LoginPersistentController>.Instance.Data;
            if (local == null)
            {
                return;
            }

            inputPhone.text = local.PhoneNumber;
            // The code box shows a fixed mask because this request sends the saved token, not a
            // code.
            inputCode.text = "****";

            WebService.Login(new LoginRequestData { PhoneNumber = local.PhoneNumber, Token = local.Token },
                response =>
                {
                    // Only Success and AuthFailed are handled; any other result leaves the user on
                    // this scene with no message.
                    if (response.Result == LoginResult.Success)
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SceneName.Main);
                    }
                    else if(response.Result == LoginResult.AuthFailed)
                    {
                        Toast.Show("登录失败 ", 3000);
                    }
                },
                error =>
                {
                    Toast.Show("登录失败 " + error, 3000);
                });
        }

        public void OpenUserAgreementWeb()
        {
            Application.OpenURL("http://www.learnhub.example/agreement-academy");
        }
    }
}
