/*
 * Sends the login-related JSON requests to the server. GlobalSetting.Init stores the host in
 * WebService.Domain. Each public call lazily creates one hidden WebService object that is kept
 * across scene loads, serializes its request, posts it through the generic POST coroutine and
 * parses the reply into a response type. Results reach the caller only through callback or
 * onError, once the request has completed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using WebApi.Model;
using Newtonsoft.Json;
using System;

namespace Renlelor.Academy
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public static class GlobalSetting
    {
        public const string ServerHost = "http://api.learnhub.example";

        public static void Init()
        {
            // Every request URL is Domain plus a path, so this must run before the first request.
            WebService.Domain = ServerHost;
        }
    }

    public class WebService : MonoBehaviour
    {
        /// <summary>
        /// Base URL prepended to each endpoint path; null until GlobalSetting.Init runs.
        /// </summary>
        public static string Domain { get; internal set; }

        /// <summary>
        /// Host object for the coroutines, since static methods cannot start coroutines on their
        /// own.
        /// </summary>
        private static WebService instance;

        private static void Init()
        {
            // Later calls reuse the existing object instead of creating more.
            if (instance != null)
            {
                return;
            }
            var go = new GameObject("WebService");
            // Kept across scene loads, so a request started in the login scene still completes
            // after the main scene loads.
            DontDestroyOnLoad(go);
            instance = go.AddComponent<WebService>();
        }

        /// <summary>
        /// 网络通用GET请求
        /// </summary>
        public static IEnumerator UnityWebRequest_GET(string url, Dictionary<string, string> headers, System.Action<UnityWebRequest, string> callback, System.Action<UnityWebRequest, string> error = null)
        {
            // The using block disposes the request after the callbacks run, so anything needed
            // from the UnityWebRequest must be read inside the callback.
            using (var webRequest = UnityWebRequest.Get(url))
            {
                // Turns off the Expect: 100-continue handshake.
                webRequest.useHttpContinue = false;
                webRequest.downloadHandler = new DownloadHandlerBuffer();
                // In seconds; a request still pending after 10 s is aborted and reported through
                // the error branch.
                webRequest.timeout = 10;//10秒
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        webRequest.SetRequestHeader(h.Key, h.Value);
                    }
                }

                Debug.Log("[UnityWebRequest  GET] " + url);
                yield return webRequest.SendWebRequest();

                // Checked first: transport failures and 4xx or 5xx statuses pass the request's
                // error text.
                if (webRequest.isHttpError || webRequest.isNetworkError)
                {
                    Debug.LogError("[UnityWebRequest error] " + webRequest.error);
                    error?.Invoke(webRequest, webRequest.error);
                }
                else if (webRequest.responseCode == 200)
                {
                    Debug.Log("[UnityWebRequest result] " + webRequest.downloadHandler.text);
                    callback?.Invoke(webRequest, webRequest.downloadHandler.text);
                }
                else
                {
                    // Any other status that is not flagged as an error, such as 204, is reported
                    // as an error carrying only the numeric code, for example "204".
                    Debug.LogError($"[UnityWebRequest Error responseCode] {webRequest.responseCode}");
                    error?.Invoke(webRequest, webRequest.responseCode.ToString());
                }
            }
        }

        /// <summary>
        /// 网络通用POST请求
        /// </summary>
        public static IEnumerator<UnityWebRequestAsyncOperation> UnityWebRequest_POST(string url, Dictionary<string, string> headers, byte[] post_data, System.Action<UnityWebRequest, string> callback, System.Action<UnityWebRequest, string> error = null)
        {
            // Same flow as the GET helper but with a raw byte body; the caller sets Content-Type
            // in headers.
            using (var webRequest = new UnityWebRequest(url, "POST"))
            {
                webRequest.useHttpContinue = false;
                webRequest.uploadHandler = new UploadHandlerRaw(post_data);
                webRequest.downloadHandler = new DownloadHandlerBuffer();
                webRequest.timeout = 10;//10秒
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        webRequest.SetRequestHeader(h.Key, h.Value);
                    }
                }

                Debug.Log("[UnityWebRequest  Post] " + url);
                yield return webRequest.SendWebRequest();

                if (webRequest.isHttpError || webRequest.isNetworkError)
                {
                    Debug.LogError("[UnityWebRequest error] " + webRequest.error);
                    error?.Invoke(webRequest, webRequest.error);
                }
                else if (webRequest.responseCode == 200)
                {
                    // Logs only the body length, not the body.
                    Debug.Log("[UnityWebRequest result] length = " + (webRequest.downloadHandler.text?.Length ?? 0));
                    callback?.Invoke(webRequest, webRequest.downloadHandler.text);
                }
                else
                {
                    Debug.LogError($"[UnityWebRequest Error responseCode] {webRequest.responseCode}");
                    error?.Invoke(webRequest, webRequest.responseCode.ToString());
                }
            }
        }

        public static void RequestCode(RequestCodeRequestData request, Action<RequestCodeResponseData> callback, Action<string> onError = null)
        {
            // Creates the coroutine host on first use.
            if (instance == null)
            {
                Init();
            }

            string url = Domain + "/Login/RequestCode.aspx";
            var headers = new Dictionary<string, string>()
            {
                ["Content-Type"] = "application/json"
            };

            // The request object is sent in the body as UTF-8 JSON bytes.
            string json = JsonConvert.SerializeObject(request);
            var post_data = System.Text.Encoding.UTF8.GetBytes(json);
            instance.StartCoroutine(UnityWebRequest_POST(url, headers, post_data,
                (uwr, text) =>
                {
                    Debug.Log("RequestCode : " + text);
                    // The callback runs inside this try, so an exception it throws is also
                    // reported to onError as a deserialize error.
                    try
                    {
                        var result = JsonConvert.DeserializeObject<RequestCodeResponseData>(text);
                        callback?.Invoke(result);
                    }
                    catch (Exception)
                    {
                        onError?.Invoke("Deserialize json error");
                    }
                },
                (uwr, error) =>
                {
                    // Network, HTTP and non-200 failures arrive here with either the error text or
                    // the status code as a string.
                    Debug.LogError("RequestCode Error: " + error);
                    onError?.Invoke(error);
                }));
        }

        /// <summary>
        /// Same pattern as RequestCode; LoginBehaviour saves this response to disk when its Result
        /// is Success.
        /// </summary>
        public static void VerifyCode(VerifyCodeRequestData request, Action<VerifyCodeResponseData> callback, Action<string> onError = null)
        {
            if (instance == null)
            {
                Init();
            }

            string url = Domain + "/Login/VerifyCode.aspx";
            var headers = new Dictionary<string, string>()
            {
                ["Content-Type"] = "application/json"
            };

            string json = JsonConvert.SerializeObject(request);
            var post_data = System.Text.Encoding.UTF8.GetBytes(json);
            instance.StartCoroutine(UnityWebRequest_POST(url, headers, post_data,
                (uwr, text) =>
                {
                    // Unlike RequestCode, this callback does not log the body.
                    Debug.Log("VerifyCode : response received");
                    try
                    {
                        var result = JsonConvert.DeserializeObject<VerifyCodeResponseData>(text);
                        callback?.Invoke(result);
                    }
                    catch (Exception)
                    {
                        onError?.Invoke("Deserialize json error");
                    }
                },
                (uwr, error) =>
                {
                    Debug.LogError("VerifyCode Error: " + error);
                    onError?.Invoke(error);
                }));
        }

        /// <summary>
        /// Token-based sign-in using the saved phone number and token, with the same request and
        /// parse pattern as the other endpoints.
        /// </summary>
        public static void Login(LoginRequestData request, Action<LoginResponseData> callback, Action<string> onError = null)
        {
            if (instance == null)
            {
                Init();
            }

            string url = Domain + "/Login/Auth.aspx";
            var headers = new Dictionary<string, string>()
            {
                ["Content-Type"] = "application/json"
            };

            string json = JsonConvert.SerializeObject(request);
            var post_data = System.Text.Encoding.UTF8.GetBytes(json);
            instance.StartCoroutine(UnityWebRequest_POST(url, headers, post_data,
                (uwr, text) =>
                {
                    Debug.Log("Login : response received");
                    try
                    {
                        var result = JsonConvert.DeserializeObject<LoginResponseData>(text);
                        callback?.Invoke(result);
                    }
                    catch (Exception)
                    {
                        onError?.Invoke("Deserialize json error");
                    }
                },
                (uwr, error) =>
                {
                    Debug.LogError("Login Error: " + error);
                    onError?.Invoke(error);
                }));
        }
    }
}
