/*
 * Checks the first screens a user reaches. Booting logs the version, starts the demo music at
 * volume 0.1 and shows the login banner without Back. The main screen toasts a closed course and
 * opens the Sandbox and Program scenes.
 */
using Example;
using Renlelor.Academy;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLogsTheVersionAndOpensTheLoginScreenWithItsMusic()
        {
            App.Boot();
            Assert.Contains("Application is running, version = ", App.BootLog);
            Assert.Contains("AudioSource.Play clip=BGMofDemo loop=True volume=0.1", App.BootLog);
            var screen = App.BootScreen;
            // The \S+ fields accept any position values; only the banner title text is fixed.
            Assert.Matches("CommonUI/Banner/Title pos=\\S+ \\S+ \\S+ text=\"登录/注册\"", screen);
            Assert.DoesNotContain("CommonUI/Banner/Back", screen);
            Assert.Contains("CommonUI/Background/Image", screen);
            Assert.Contains("Login/Phone", screen);
        }

        [Fact]
        public void MainScreenShowsItsBannerOpensTheCoursesAndToastsAnUnopenedOne()
        {
            App.Load(SceneName.Main);
            var screen = Host.Show();
            Assert.Contains("text=\"启航学园\"", screen);
            Assert.DoesNotContain("CommonUI/Banner/Back", screen);
            Assert.Contains("CommonUI/Banner/Setting", screen);

            Host.Click("Main/Robot");
            App.Frames(1);
            Assert.Matches("CommonUI/Toast/Text pos=\\S+ \\S+ \\S+ text=\"机器人课程暂未开放\"", Host.Show());
            Host.Wait(3500);
            // 3500 ms after the click, the toast must be gone.
            Assert.DoesNotContain("CommonUI/Toast", Host.Show());

            Host.Execute("click Main/Sandbox");
            App.Frames(1);
            Assert.NotNull(Host.Find("Sandbox"));
            // Main is reloaded because the Sandbox click left it.
            App.Load(SceneName.Main);
            Host.Execute("click Main/Program");
            App.Frames(1);
            Assert.NotNull(Host.Find("Program"));
        }
    }
}
