// Stand-in for the Unity engine for this project: UnityEngine.Rendering, what SystemInfo reports.

namespace UnityEngine.Rendering;

public enum GraphicsDeviceType
{
    Null = 4
}
