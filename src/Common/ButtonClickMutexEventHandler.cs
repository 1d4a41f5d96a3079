/*
 * Makes a Button act as a toggle: each click flips a flag and raises PositiveEvent or
 * NegativeEvent for the new state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Renlelor.Common
{
    public class ButtonClickMutexEventHandler : MonoBehaviour
    {
        [SerializeField]
        private bool defaultPositive = true;

        public UnityEvent PositiveEvent;

        public UnityEvent NegativeEvent;

        private bool flag = true;

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(ButtonClick);
            // With the default true, the first click flips the flag to false and raises
            // NegativeEvent, and the second raises PositiveEvent.
            flag = defaultPositive;
        }

        private void ButtonClick()
        {
            flag = !flag;

            if (flag)
                PositiveEvent?.Invoke();
            else
                NegativeEvent?.Invoke();
        }
    }
}
