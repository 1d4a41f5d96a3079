/*
 * Plays a resource sound each time the sibling Button is clicked, and stops the most recently
 * started sound when the component is disabled.
 */
using Aquaivy.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Academy.Common
{
    [RequireComponent(typeof(Button))]
    public class ClickAudioEffect : MonoBehaviour
    {
        [SerializeField]
        private string click_audio_path = "Audios/Effect/ScanMicro20.wav";

        /// <summary>
        /// Holds only the latest clip; a new click replaces the reference without stopping an
        /// earlier sound.
        /// </summary>
        private Audio audio ;

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            audio = Audio.PlayResource(this.click_audio_path);
        }

        void OnDisable()
        {
            if(audio!=null && audio.AudioSource != null)
            {
                audio.Stop();
            }
        }
    }
}
