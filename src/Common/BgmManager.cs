/*
 * Plays looping background music on one AudioSource that survives scene loads. Instance lazily
 * builds a "BGM" object and calls Awake on it so _instance is set before returning; path-based
 * Play loads a clip and forwards it, and Stop clears the clip.
 */
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Common
{
    public class BgmManager : MonoBehaviour
    {
        private AudioSource audio;
        public static BgmManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("BGM");
                    // The AudioSource is added before this component so that GetComponent in Awake
                    // finds it.
                    go.AddComponent<AudioSource>();
                    // 自身、シングルトンも同時に(重複インスタンスを防ぐため)作成
                    go.AddComponent<BgmManager>().Awake();
                }
                return _instance;
            }
        }
        private static BgmManager _instance;

        void Awake()
        {   
            DontDestroyOnLoad(gameObject);

            _instance = this;
            audio = GetComponent<AudioSource>();
        }
        public void Play(string path, float volume = 1f)
        {
            var resource = AudioManager.LoadResource(path);
            // A failed load leaves the current music playing.
            if (resource == null)
                return;

            Play(resource, volume);
        }
        public void Play(AudioClip clip, float volume = 1f)
        {
            if (AudioSetting.TurnOnBgm == false)
                return;

            // 同じクリップは再生しない
            if (audio.clip == clip)
                return;

            audio.clip = clip;
            audio.loop = true;
            audio.volume = volume;
            audio.Play();
        }
        public void Stop()
        {
            // Clearing the clip lets a later Play of the same clip start again, since Play skips a
            // clip that is already assigned.
            audio.clip = null;
            audio.Stop();
        }
    }
}
