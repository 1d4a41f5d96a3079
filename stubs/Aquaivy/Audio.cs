// Replacement of the Aquaivy framework's Audio, AudioManager and TextureManager, written from this project's calls.
using Aquaivy.Core.Utilities;
using UnityEngine;

namespace Aquaivy.Unity
{
    /// <summary>
    /// A clip played on an AudioSource of its own, on a new object, until Stop.
    /// </summary>
    public class Audio
    {
        public AudioSource AudioSource { get; private set; }

        /// <summary>
        /// Path under Resources, with its extension. A missing clip plays nothing.
        /// </summary>
        public static Audio PlayResource(string path)
        {
            var audio = new Audio();
            var clip = AudioManager.LoadResource(path);
            if (clip != null)
            {
                audio.AudioSource = new GameObject("Audio").AddComponent<AudioSource>();
                audio.AudioSource.clip = clip;
                audio.AudioSource.Play();
            }
            return audio;
        }

        public void Stop()
        {
            if (AudioSource != null)
            {
                AudioSource.Stop();
                Object.Destroy(AudioSource.gameObject);
            }
            AudioSource = null;
        }
    }

    public static class AudioManager
    {
        public static AudioClip LoadResource(string path)
        {
            return Resources.Load<AudioClip>(PathEx.GetPathWithoutExtension(path));
        }
    }

    public static class TextureManager
    {
        public static Sprite CreateSprite(string path)
        {
            return Resources.Load<Sprite>(PathEx.GetPathWithoutExtension(path));
        }
    }
}
