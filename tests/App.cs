extern alias server;

using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One app run for the whole test run, as on the phone: the first scene is built once, with
    /// the login server's stand-in reached through the proxy setting; each test loads its scene.
    /// </summary>
    public static class App
    {
        public static string BootLog;
        public static string BootScreen;
        public static string ServerUrl;
        public static StringWriter Log;
        public static string TokenPath => Application.persistentDataPath + "/token.db";

        public static void Boot()
        {
            if (BootLog != null)
            {
                return;
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server::LoginServer.LoginServerHost.Start(ServerUrl);
            HttpClient.DefaultProxy = new WebProxy(ServerUrl);
            File.Delete(TokenPath);
            BootLog = Capture(Host.Boot);
            BootScreen = Host.Show();
        }

        public static void Load(string scene)
        {
            Boot();
            SceneManager.LoadSceneAsync(scene);
            Frames(2);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Frame();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, within a bound, for replies from the server.
        /// </summary>
        public static void Until(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// What the app logs while the action runs.
        /// </summary>
        public static string Capture(Action action)
        {
            var old = Console.Out;
            var log = Log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return log.ToString();
        }
    }
}
