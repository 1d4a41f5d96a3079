/*
 * Turns two on-screen joysticks and three buttons into events. Every frame it samples both
 * joysticks and raises the left and right events with a Vector2 of horizontal and vertical input.
 * The public Fire methods raise their events only when they are called.
 */
using UnityEngine;

namespace Renlelor.Academy.Programs
{
    public class InputManager : MonoBehaviour
    {
        [SerializeField]
        private JoystickMovement joystick_left;
        [SerializeField]
        private JoystickMovement joystick_right;

        public event System.EventHandler<Vector2> Joystick_Left;
        public event System.EventHandler<Vector2> Joystick_Right;

        public event System.EventHandler Fire1;
        public event System.EventHandler Fire2;
        public event System.EventHandler Fire3;

        void Start()
        {

        }

        void Update()
        {
            var input_left = new Vector2(joystick_left.HorizontalInput(), joystick_left.VerticalInput());
            var input_right = new Vector2(joystick_right.HorizontalInput(), joystick_right.VerticalInput());

            // Raised every frame whether or not the input changed, so each listener gets a value
            // each frame.
            Joystick_Left?.Invoke(this, input_left);
            Joystick_Right?.Invoke(this, input_right);
        }

        public void Fire1_Click()
        {
            Fire1?.Invoke(this, System.EventArgs.Empty);
        }

        public void Fire2_Click()
        {
            Fire2?.Invoke(this, System.EventArgs.Empty);
        }

        public void Fire3_Click()
        {
            Fire3?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
