/*
 * Plain property containers for the login web API's three exchanges: logging in with a phone
 * number and token, requesting a verification code, and verifying that code. Each request type
 * pairs with a response type that carries a result value and a message, plus the code or token
 * where the exchange returns one. There is no logic or validation, and every property is a public
 * auto-property that stays null or default until set.
 */
namespace WebApi.Model
{
    /// <summary>
    /// 登录请求数据结构
    /// </summary>
    public class LoginRequestData
    {
        public string PhoneNumber { get; set; }


        public string Token { get; set; }
    }

    /// <summary>
    /// 登录返回数据结构
    /// </summary>
    public class LoginResponseData
    {
        public LoginResult Result { get; set; }

        public string Msg { get; set; }
    }


    /// <summary>
    /// 获取验证码请求数据结构
    /// </summary>
    public class RequestCodeRequestData
    {
        public string PhoneNumber { get; set; }
    }



    /// <summary>
    /// 获取验证码返回数据结构
    /// </summary>
    public class RequestCodeResponseData
    {
        public RequestCodeResult Result { get; set; }

        public string Code { get; set; }

        public string Msg { get; set; }
    }

    /// <summary>
    /// 验证码验证请求数据结构
    /// </summary>
    public class VerifyCodeRequestData
    {
        public string PhoneNumber { get; set; }

        public string Code { get; set; }
    }

    /// <summary>
    /// 验证码验证返回数据结构
    /// </summary>
    public class VerifyCodeResponseData
    {
        public LoginAuthResult Result { get; set; }

        public string PhoneNumber { get; set; }

        public string Msg { get; set; }

        public string Token { get; set; }
    }
}
