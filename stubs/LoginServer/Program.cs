// Stand-in for the login server: an ASP.NET Core minimal API kept in memory for one run.
// Start: dotnet LoginServer.dll --urls http://127.0.0.1:PORT   (or: dotnet LoginServer.dll http://127.0.0.1:PORT)
// Tests: var app = LoginServerHost.Start("http://127.0.0.1:PORT"); ... await app.StopAsync();
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using WebApi.Model;

namespace LoginServer
{
    public static class LoginServerHost
    {
        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();

            // Last code sent to each number; the number each token was given to.
            var codes = new ConcurrentDictionary<string, string>();
            var tokens = new ConcurrentDictionary<string, string>();

            app.MapPost("/Login/RequestCode.aspx", (HttpRequest request) => Reply<RequestCodeRequestData>(request, data =>
            {
                if (data == null)
                {
                    return new RequestCodeResponseData { Result = RequestCodeResult.DataParseError, Msg = "Bad data" };
                }
                if (data.PhoneNumber == null || !Regex.IsMatch(data.PhoneNumber, "^[0-9]{11}$"))
                {
                    return new RequestCodeResponseData { Result = RequestCodeResult.PhoneNumberError, Msg = "Phone number error" };
                }
                string code = Random.Shared.Next(10000).ToString("D4");
                codes[data.PhoneNumber] = code;
                return new RequestCodeResponseData { Result = RequestCodeResult.Success, Code = code, Msg = "Code sent" };
            }));

            app.MapPost("/Login/VerifyCode.aspx", (HttpRequest request) => Reply<VerifyCodeRequestData>(request, data =>
            {
                if (data == null)
                {
                    return new VerifyCodeResponseData { Result = LoginAuthResult.DataParseError, Msg = "Bad data" };
                }
                if (data.PhoneNumber == null || data.Code == null
                    || !codes.TryGetValue(data.PhoneNumber, out string code) || code != data.Code)
                {
                    return new VerifyCodeResponseData { Result = LoginAuthResult.CodeError, Msg = "Code error" };
                }
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = data.PhoneNumber;
                return new VerifyCodeResponseData { Result = LoginAuthResult.Success, PhoneNumber = data.PhoneNumber, Token = token, Msg = "OK" };
            }));

            app.MapPost("/Login/Auth.aspx", (HttpRequest request) => Reply<LoginRequestData>(request, data =>
            {
                if (data == null)
                {
                    return new LoginResponseData { Result = LoginResult.DataParseError, Msg = "Bad data" };
                }
                if (data.Token == null || !tokens.TryGetValue(data.Token, out string phone) || phone != data.PhoneNumber)
                {
                    return new LoginResponseData { Result = LoginResult.AuthFailed, Msg = "Auth failed" };
                }
                return new LoginResponseData { Result = LoginResult.Success, Msg = "OK" };
            }));

            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        // Reads the body as text, parses it (null when it is not JSON) and writes the reply as JSON.
        private static async Task<IResult> Reply<T>(HttpRequest request, Func<T, object> handle) where T : class
        {
            string body = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
            T data;
            try
            {
                data = JsonConvert.DeserializeObject<T>(body);
            }
            catch (JsonException)
            {
                data = null;
            }
            return Results.Text(JsonConvert.SerializeObject(handle(data)), "application/json", Encoding.UTF8);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--urls") + 1;
            string url = i > 0 && i < args.Length ? args[i] : args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            var app = LoginServerHost.Start(url);
            Console.WriteLine("Login server listening on " + url);
            app.WaitForShutdown();
        }
    }
}
