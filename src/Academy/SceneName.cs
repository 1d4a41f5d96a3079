/*
 * Scene name constants used when loading the login and main scenes, among others.
 */
namespace Renlelor.Academy
{
    public class SceneName
    {
        public const string Login = "02_Login";

        public const string Main = "03_Main";

        public const string Sandbox = "04_Sandbox";

        public const string Program = "05_Program";
    }
}
