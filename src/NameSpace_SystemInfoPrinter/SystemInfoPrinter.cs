/*
 * Writes a one-time snapshot of the running device to the Unity console when the component starts:
 * device identity, operating system, processor, memory, graphics adapter, battery and sensor
 * support, then the application's version, build, identifier, language and platform. Each entry is
 * the property name, two spaces, then its value, so the output can be searched by property name.
 * Enum values print as their names and booleans print as True or False. After these come bare
 * event names with no value. Update is empty, so nothing more is logged after startup.
 */
using UnityEngine;

namespace NameSpace_SystemInfoPrinter
{
    public class SystemInfoPrinter : MonoBehaviour
    {

        // Start is called before the first frame update
        void Start()
        {
            // Every value is read once, at the moment Start runs, so later changes such as battery
            // drain are not logged again.
            Debug.Log("SystemInfo.deviceModel  " + SystemInfo.deviceModel);
            Debug.Log("SystemInfo.deviceType  " + SystemInfo.deviceType);
            Debug.Log("SystemInfo.deviceName  " + SystemInfo.deviceName);
            Debug.Log("SystemInfo.deviceUniqueIdentifier  " + SystemInfo.deviceUniqueIdentifier);


            Debug.Log("SystemInfo.operatingSystemFamily  " + SystemInfo.operatingSystemFamily);
            Debug.Log("SystemInfo.operatingSystem  " + SystemInfo.operatingSystem);
            // systemMemorySize, like graphicsMemorySize below, is reported in megabytes, and
            // processorFrequency in megahertz.
            Debug.Log("SystemInfo.systemMemorySize  " + SystemInfo.systemMemorySize);
            Debug.Log("SystemInfo.processorType  " + SystemInfo.processorType);
            Debug.Log("SystemInfo.processorCount  " + SystemInfo.processorCount);
            Debug.Log("SystemInfo.processorFrequency  " + SystemInfo.processorFrequency);
            Debug.Log("SystemInfo.graphicsDeviceType  " + SystemInfo.graphicsDeviceType);
            Debug.Log("SystemInfo.graphicsDeviceName  " + SystemInfo.graphicsDeviceName);
            Debug.Log("SystemInfo.graphicsMemorySize  " + SystemInfo.graphicsMemorySize);
            Debug.Log("SystemInfo.graphicsDeviceID  " + SystemInfo.graphicsDeviceID);
            Debug.Log("SystemInfo.graphicsDeviceVersion  " + SystemInfo.graphicsDeviceVersion);
            Debug.Log("SystemInfo.graphicsDeviceVendor  " + SystemInfo.graphicsDeviceVendor);
            Debug.Log("SystemInfo.graphicsDeviceVendorID  " + SystemInfo.graphicsDeviceVendorID);
            Debug.Log("SystemInfo.batteryStatus  " + SystemInfo.batteryStatus);
            // batteryLevel is a fraction from 0 to 1, for example 0.75 for three quarters charge,
            // and -1 where the level can't be read.
            Debug.Log("SystemInfo.batteryLevel  " + SystemInfo.batteryLevel);
            Debug.Log("SystemInfo.supportsVibration  " + SystemInfo.supportsVibration);
            Debug.Log("SystemInfo.supportsGyroscope  " + SystemInfo.supportsGyroscope);
            Debug.Log("SystemInfo.supportsAccelerometer  " + SystemInfo.supportsAccelerometer);
            Debug.Log("SystemInfo.supportsLocationService  " + SystemInfo.supportsLocationService);

            Debug.Log("Application.version  " + Application.version);
            Debug.Log("Application.installerName  " + Application.installerName);
            Debug.Log("Application.buildGUID  " + Application.buildGUID);
            Debug.Log("Application.identifier  " + Application.identifier);
            Debug.Log("Application.systemLanguage  " + Application.systemLanguage);
            Debug.Log("Application.isConsolePlatform  " + Application.isConsolePlatform);
            Debug.Log("Application.isMobilePlatform  " + Application.isMobilePlatform);
            Debug.Log("Application.platform  " + Application.platform);
            Debug.Log("Application.consoleLogPath  " + Application.consoleLogPath);

            Debug.Log("Application.onBeforeRender  ");

            Debug.Log("Application.quitting  ");

            Debug.Log("Application.wantsToQuit  ");

            Debug.Log("Application.lowMemory  ");

            Debug.Log("Application.logMessageReceived  ");

            Debug.Log("Application.logMessageReceived  ");

        }



        // Update is called once per frame
        void Update()
        {

        }
    }
}
