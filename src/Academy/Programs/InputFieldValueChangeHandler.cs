/*
 * Forwards finished edits from up to three input fields to components on this same object that
 * implement the matching ISetValue interface; fields left unassigned get no listener.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Academy.Programs
{
    public class InputFieldValueChangeHandler : MonoBehaviour
    {
        public InputField input1;
        public InputField input2;
        public InputField input3;

        void Start()
        {
            if (input1 != null)
            {
                input1.onEndEdit.AddListener(OnEndEdit1);
            }

            if (input2 != null)
            {
                input2.onEndEdit.AddListener(OnEndEdit2);
            }

            if (input3 != null)
            {
                input3.onEndEdit.AddListener(OnEndEdit3);
            }
        }

        void OnEndEdit1(string value)
        {
            // Looked up on every edit; the receiving component must sit on this object, not on the
            // input field.
            GetComponent<Town.Programs.ISetValue1>().SetValue1(value);
        }

        void OnEndEdit2(string value)
        {
            GetComponent<Town.Programs.ISetValue2>().SetValue2(value);
        }

        void OnEndEdit3(string value)
        {
            GetComponent<Town.Programs.ISetValue3>().SetValue3(value);
        }
    }

}
