/*
 * Covers the shared UI and services used across scenes: toast and message box timing, the banner,
 * background music rules, button click sounds, boot diagnostics, and the single GameManager and
 * CommonUI. Each test loads or boots a scene and acts through static APIs or clicks. It then
 * checks scene paths, CanvasGroup alpha through Alpha, or captured log text. Two tests change
 * process-wide state, AudioSetting.TurnOnBgm and HttpClient.DefaultProxy, and set it back before
 * finishing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Aquaivy.Unity;
using Example;
using NameSpace_VerificationCode;
using Renlelor.Academy;
using Renlelor.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SharedTests
    {
        static float Alpha(string path)
        {
            // Reads the fade state; a CanvasGroup alpha of 1 means fully shown.
            return Host.Find(path).GetComponent<CanvasGroup>().alpha;
        }

        [Fact]
        public void ToastFadesInHidesAfterItsDurationAndASecondShowStartsANewTimer()
        {
            App.Load("Assembly");
            Toast.Show("first", 1000);
            Host.Wait(400);
            Assert.Equal(1f, Alpha("CommonUI/Toast"));
            Host.Wait(300);
            // Trace: the first toast is shown at 0 ms with 1000 ms. The second Show at 700 ms must
            // restart the timer, so at 1400 ms the toast is still up with the new text. At 2100
            // ms, 1400 ms after the second Show, it is gone.
            Toast.Show("second", 1000);
            Host.Wait(700);
            Assert.Equal("second", Host.Find("CommonUI/Toast/Text").GetComponent<Text>().text);
            Host.Wait(700);
            Assert.Null(Host.Find("CommonUI/Toast"));
        }

        [Fact]
        public void MessageBoxShowsNoOnlyWithItsCallbackAndHidesAfterAPress()
        {
            App.Load("Assembly");
            string pressed = null;
            MessageBox.Show("Quit?", () => pressed = "yes", () => pressed = "no");
            Host.Wait(400);
            Assert.Equal("Quit?", Host.Find("CommonUI/MessageBox/Text").GetComponent<Text>().text);
            // With a No callback, Yes sits at x -120; in the one-callback case below, No is absent
            // and Yes is centred at 0.
            Assert.Equal(-120, Host.Find("CommonUI/MessageBox/Yes").transform.localPosition.x);
            Host.Click("CommonUI/MessageBox/No");
            Assert.Equal("no", pressed);
            Host.Wait(400);
            Assert.Null(Host.Find("CommonUI/MessageBox"));

            MessageBox.Show("Saved", () => pressed = "yes");
            Host.Wait(400);
            Assert.Null(Host.Find("CommonUI/MessageBox/No"));
            Assert.Equal(0, Host.Find("CommonUI/MessageBox/Yes").transform.localPosition.x);
            Host.Click("CommonUI/MessageBox/Yes");
            Assert.Equal("yes", pressed);
            Host.Wait(100);
            // 100 ms after the press, the box is fading but not yet gone.
            Assert.True(Alpha("CommonUI/MessageBox") < 1);

            // Shown again while it hides: the hide's end leaves it shown.
            MessageBox.Show("Again");
            Host.Wait(400);
            Assert.Equal(1f, Alpha("CommonUI/MessageBox"));
            Assert.Equal("Again", Host.Find("CommonUI/MessageBox/Text").GetComponent<Text>().text);
        }

        [Theory]
        [InlineData("Assembly")]
        [InlineData("GameLevel")]
        public void BaseAcademyScreensShowTheBannerWithBackAndSetting(string scene)
        {
            App.Load(scene);
            Assert.Equal("基地学园", Host.Find("CommonUI/Banner/Title").GetComponent<Text>().text);
            Assert.NotNull(Host.Find("CommonUI/Banner/Back"));
            Assert.NotNull(Host.Find("CommonUI/Banner/Setting"));
            Assert.NotNull(Host.Find("CommonUI/Background/Image"));

            // Back from either scene leads to Main one frame later.
            Host.Execute("click CommonUI/Banner/Back");
            App.Frames(1);
            Assert.NotNull(Host.Find("Main"));
        }

        [Fact]
        public void MusicPlaysOnceStopsAndStaysSilentWhenTurnedOff()
        {
            App.Boot();
            var bgm = BgmManager.Instance;
            // Stopping first makes the next Play start from silence, so that call must log a
            // looping play at volume 0.5.
            bgm.Stop();
            Assert.Contains("clip=BGMofDemo loop=True volume=0.5", App.Capture(() => bgm.Play("Audios/BGM/BGMofDemo.mp3", 0.5f)));
            // Replaying the clip already playing logs nothing, and a path with no clip logs
            // nothing and throws nothing.
            Assert.Equal("", App.Capture(() => bgm.Play("Audios/BGM/BGMofDemo.mp3", 0.5f)));
            Assert.Equal("", App.Capture(() => bgm.Play("Audios/BGM/Missing.mp3")));
            bgm.Stop();
            // With music turned off, Play is silent; the static flag is set back to true before
            // the last check because other tests share it.
            AudioSetting.TurnOnBgm = false;
            Assert.Equal("", App.Capture(() => bgm.Play("Audios/BGM/BGMofDemo.mp3")));
            AudioSetting.TurnOnBgm = true;
            Assert.Contains("clip=BGMofDemo", App.Capture(() => bgm.Play("Audios/BGM/BGMofDemo.mp3", 0.1f)));
        }

        [Fact]
        public void ButtonsClickWithASoundThatStopsWhenTheButtonGoes()
        {
            App.Load(SceneName.Main);
            Assert.Contains("AudioSource.Play clip=ScanMicro20", App.Capture(() => Host.Click("Main/Robot")));
            Assert.Contains("clip=ScanMicro20 playing", Host.Show());
            // Deactivating the button must also stop its click sound, not just hide the button.
            Host.Find("Main/Robot").SetActive(false);
            Assert.DoesNotContain("clip=ScanMicro20 playing", Host.Show());
        }

        [Fact]
        public void DiagnosticsLogSystemInformationAndTheServersReply()
        {
            App.Boot();
            // The boot log writes each SystemInfo value after two spaces, and the expected values
            // come from the machine running the test.
            Assert.Contains("SystemInfo.processorCount  " + Environment.ProcessorCount, App.BootLog);
            Assert.Contains("SystemInfo.deviceName  " + Environment.MachineName, App.BootLog);

            var log = App.Capture(() =>
            {
                new GameObject("Diagnostic").AddComponent<VerificationCode>();
                App.Frames(1);
            });
            Assert.Contains("ret  {\"Result\":1", log);

            // Points every HttpClient at a proxy on local port 1 so the diagnostic request fails;
            // the log must show HttpRequestException, and Login must still load afterwards.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
            log = App.Capture(() =>
            {
                new GameObject("Diagnostic").AddComponent<VerificationCode>();
                App.Frames(1);
                App.Load(SceneName.Login);
            });
            // Restores the proxy before asserting, so a failed assertion does not leave later
            // tests with a broken proxy.
            HttpClient.DefaultProxy = new WebProxy(App.ServerUrl);
            Assert.Contains("HttpRequestException", log);
            Assert.NotNull(Host.Find("Login"));
        }

        [Fact]
        public void LoadingTheFirstSceneAgainKeepsOneGameManagerAndOneCommonUI()
        {
            App.Load("01_Start");
            // The o && check skips destroyed objects through Unity's bool conversion; only one of
            // each root object may survive the reload.
            Assert.Single(EngineHost.RootObjects, o => o && o.name == "GameManager");
            Assert.Single(EngineHost.RootObjects, o => o && o.name == "CommonUI");
            Assert.True(GameManager.Instance);
        }
    }
}
