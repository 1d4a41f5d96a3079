// Stand-in for the Unity engine for this project: Application and SystemInfo, read from this machine where
// .NET tells them, else Unity's value for "not known".
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine;

public enum RuntimePlatform
{
    OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13
}

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
    Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
    Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
    Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
}

public enum DeviceType
{
    Unknown, Handheld, Console, Desktop
}

public enum OperatingSystemFamily
{
    Other, MacOSX, Windows, Linux
}

public enum BatteryStatus
{
    Unknown, Charging, Discharging, NotCharging, Full
}

public static class Application
{
    private static string dataPath;

    /// <summary>
    /// The entry assembly's version, e.g. "1.0.0".
    /// </summary>
    public static string version => (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0)).ToString(3);

    /// <summary>
    /// This user's data folder for the app, made on first use.
    /// </summary>
    public static string persistentDataPath
    {
        get
        {
            if (dataPath == null)
            {
                dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Renlelor", "Academy");
                Directory.CreateDirectory(dataPath);
            }
            return dataPath;
        }
    }

    /// <summary>
    /// The browser's stand-in: prints the address.
    /// </summary>
    public static void OpenURL(string url) => Console.Out.WriteLine("Application.OpenURL " + url);

    public static string installerName => "";
    public static string buildGUID => "";
    public static string identifier => "";
    public static string consoleLogPath => "";
    public static bool isConsolePlatform => false;
    public static bool isMobilePlatform => false;

    public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
        : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

    public static SystemLanguage systemLanguage
    {
        get
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (culture.TwoLetterISOLanguageName == "zh")
                return culture.Name is "zh-TW" or "zh-HK" or "zh-MO" || culture.Name.Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            string name = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
            return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
        }
    }
}

public static class SystemInfo
{
    public const string unsupportedIdentifier = "n/a";

    public static string deviceModel => unsupportedIdentifier;
    public static DeviceType deviceType => DeviceType.Desktop;
    public static string deviceName => Environment.MachineName;
    /// <summary>
    /// This is always n/a here; Unity gives desktop machines a hardware-based identifier.
    /// </summary>
    public static string deviceUniqueIdentifier => unsupportedIdentifier;
    public static string operatingSystem => RuntimeInformation.OSDescription;
    /// <summary>
    /// This gives the megabytes that the .NET garbage collector reports as available to it, which
    /// can differ from the installed RAM that Unity reports.
    /// </summary>
    public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    /// <summary>
    /// This gives the architecture name, such as X64, not the processor model name that Unity
    /// gives.
    /// </summary>
    public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
    public static int processorCount => Environment.ProcessorCount;
    /// <summary>
    /// This is always 0 here; Unity reports the processor speed in MHz.
    /// </summary>
    public static int processorFrequency => 0;
    public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
    public static string graphicsDeviceName => unsupportedIdentifier;
    public static int graphicsMemorySize => 0;
    public static int graphicsDeviceID => 0;
    public static string graphicsDeviceVersion => unsupportedIdentifier;
    public static string graphicsDeviceVendor => unsupportedIdentifier;
    public static int graphicsDeviceVendorID => 0;
    public static BatteryStatus batteryStatus => BatteryStatus.Unknown;
    public static float batteryLevel => -1f;
    public static bool supportsVibration => false;
    public static bool supportsGyroscope => false;
    public static bool supportsAccelerometer => false;
    public static bool supportsLocationService => false;

    public static OperatingSystemFamily operatingSystemFamily => OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows
        : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystemFamily.Other;
}
