using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Aquaivy.Core.Common;
using Example;
using Renlelor.Academy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LoginTests : IDisposable
    {
        public LoginTests()
        {
            App.Boot();
            // With no token file, the login scene treats the phone as a first-time user and does
            // not log in by itself.
            File.Delete(App.TokenPath);
        }

        public void Dispose()
        {
            File.Delete(App.TokenPath);
            HttpClient.DefaultProxy = new WebProxy(App.ServerUrl);
        }

        static string Toast()
        {
            // Gives null while no toast object exists, so Until can poll it before the reply
            // arrives.
            var toast = Host.Find("CommonUI/Toast/Text");
            return toast == null ? null : toast.GetComponent<Text>().text;
        }

        static string RequestCode(string phone)
        {
            Host.Type("Login/Phone", phone);
            // Clicking inside Capture makes App.Log the fresh writer, so the wait sees only this
            // request's lines. It returns the whole captured log, or whatever was logged once 600
            // frames pass.
            return App.Capture(() =>
            {
                Host.Click("Login/RequestCode");
                App.Until(() => Regex.IsMatch(App.Log.ToString(), "RequestCode (:|Error)"));
            });
        }

        [Fact]
        public void CodeVerifiedSavesTheTokenOpensMainAndLogsInByItselfNextTime()
        {
            App.Load(SceneName.Login);
            // Takes the four digits after "Code":" in the logged reply; if no code came, the group
            // is empty and NotEmpty fails.
            var code = Regex.Match(RequestCode("13800000000"), "RequestCode : .*\"Code\":\"(\\d{4})\"").Groups[1].Value;
            Assert.NotEmpty(code);

            Host.Type("Login/Code", code);
            Host.Click("Login/Verify");
            App.Until(() => Host.Find("Main") != null);
            Assert.NotNull(Host.Find("Main"));
            // After verification the token file is JSON that holds the phone number and a
            // word-character token.
            var saved = File.ReadAllText(App.TokenPath);
            Assert.Contains("\"PhoneNumber\":\"13800000000\"", saved);
            Assert.Matches("\"Token\":\"\\w+\"", saved);

            // A second load with the saved token fills the phone field and puts four asterisks in
            // the code field, then moves to Main on its own; the log must name the Auth.aspx
            // request and carry no text beginning {"Result".
            var log = App.Capture(() =>
            {
                App.Load(SceneName.Login);
                Assert.Equal("13800000000", Host.Find("Login/Phone").GetComponent<InputField>().text);
                Assert.Equal("****", Host.Find("Login/Code").GetComponent<InputField>().text);
                App.Until(() => Host.Find("Main") != null);
            });
            Assert.Contains("/Login/Auth.aspx", log);
            Assert.DoesNotContain("{\"Result\"", log);
            Assert.NotNull(Host.Find("Main"));
        }

        [Fact]
        public void WrongCodeAndUnknownTokenToastAndStayOnLogin()
        {
            App.Load(SceneName.Login);
            RequestCode("13900000000");
            Host.Type("Login/Code", "xxxx");
            Host.Click("Login/Verify");
            // The toast text is compared exactly, trailing space included.
            App.Until(() => Toast() == "验证码错误 ");
            Assert.Equal("验证码错误 ", Toast());
            Assert.False(File.Exists(App.TokenPath));

            // A token the server never issued makes the automatic login fail; the 30 extra frames
            // show the scene stays on Login afterwards.
            File.WriteAllText(App.TokenPath, "{\"PhoneNumber\":\"13900000000\",\"Token\":\"given-by-no-server\"}");
            App.Load(SceneName.Login);
            App.Until(() => Toast() == "登录失败 ");
            Assert.Equal("登录失败 ", Toast());
            App.Frames(30);
            Assert.NotNull(Host.Find("Login"));
        }

        [Fact]
        public void RequestWithoutServerToastsTheFailure()
        {
            App.Load(SceneName.Login);
            // Nothing listens at this address, so the connection fails, and the toast must carry
            // more text after its fixed prefix.
            HttpClient.DefaultProxy = new WebProxy(FakeServer(null));
            RequestCode("13800000000");
            Assert.StartsWith("获取验证码失败 ", Toast());
            Assert.True(Toast().Length > "获取验证码失败 ".Length);
        }

        [Fact]
        public void UserAgreementOpensInTheBrowser()
        {
            App.Load(SceneName.Login);
            // The click must write the agreement address into the captured log.
            Assert.Contains("http://www.learnhub.example/agreement-academy", App.Capture(() => Host.Click("Login/Agreement")));
        }

        [Fact]
        public void HttpErrorCodeAndNonJsonReplyReachTheErrorCallback()
        {
            App.Boot();
            // The coroutine needs a MonoBehaviour to run on.
            var runner = new GameObject("Runner").AddComponent<WebService>();
            string error = null;
            long code = 0;
            // The first reply is a 503 whose body is "not json"; the callback must receive that
            // status code and an error naming it.
            HttpClient.DefaultProxy = new WebProxy(FakeServer("HTTP/1.1 503 Service Unavailable"));
            runner.StartCoroutine(WebService.UnityWebRequest_POST("http://api.learnhub.example/x", null, new byte[0], null, (uwr, e) =>
            {
                error = e;
                code = uwr.responseCode;
            }));
            App.Until(() => error != null);
            Assert.Equal(503, code);
            Assert.Contains("503", error);

            error = null;
            // A 200 reply whose body is not JSON still goes to the error callback with the parse
            // message, not to the success callback.
            HttpClient.DefaultProxy = new WebProxy(FakeServer("HTTP/1.1 200 OK"));
            WebService.Login(new WebApi.Model.LoginRequestData(), r => error = "parsed", e => error = e);
            App.Until(() => error != null);
            Assert.Equal("Deserialize json error", error);
        }

        [Fact]
        public void TokenFileThatIsNotJsonReadsAsNoData()
        {
            App.Boot();
            File.WriteAllText(App.TokenPath, "not json");
            // A token file that cannot be parsed counts as no saved login.
            Assert.False(Singleton<LoginPersistentController>.Instance.HasData);
        }

        /// <summary>
        /// A loopback server that answers one request with the status line and "not json", or,
        /// given null, a port where nothing listens.
        /// </summary>
        static string FakeServer(string status)
        {
            // Port 0 lets the system pick a free port, and the URL names that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            if (status == null)
            {
                // Stopping the listener at once leaves a closed port, so requests through this
                // proxy fail to connect.
                listener.Stop();
                return url;
            }
            // Serves one connection in the background and returns the URL without waiting for it.
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[65536];
                    // A single read is taken as the whole request.
                    stream.Read(buffer, 0, buffer.Length);
                    // Content-Length 8 matches the eight characters of "not json".
                    var reply = Encoding.ASCII.GetBytes(status + "\r\nContent-Length: 8\r\nConnection: close\r\n\r\nnot json");
                    stream.Write(reply, 0, reply.Length);
                    // Shutting down only the send side marks the end of the reply; reading until
                    // the client closes keeps the socket open until the reply has been read.
                    client.Client.Shutdown(SocketShutdown.Send);
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                }
                // After this one exchange nothing listens, so a second request to this URL fails.
                listener.Stop();
            });
            return url;
        }
    }
}
