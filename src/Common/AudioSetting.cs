/*
 * Process-wide on/off switches and volumes for sound effects and background music; both are on by
 * default at a volume of 1.0.
 */
using Aquaivy.Unity;

namespace Renlelor.Common
{
    public static class AudioSetting
    {
        public static bool TurnOnAudio = true;
        public static bool TurnOnBgm = true;
        public static float AudioVolume = 1.0f;
        public static float BgmVolume = 1.0f;
    }
}
