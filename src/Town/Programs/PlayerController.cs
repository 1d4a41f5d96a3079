/*
 * Connects joystick and fire events from a scene object named InputManager to this object's
 * movement, turret and barrel-fire components. Handlers are added in OnEnable and removed in
 * OnDisable, so each enabled period registers them once. Unity calls OnEnable before Start, so
 * events can arrive before the components are cached; each handler checks for null first.
 */
using Renlelor.Academy.Programs;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class PlayerController : MonoBehaviour
    {
        private MovementBehaviour move;

        private TurretRotateBehaviour turret;

        private BarrelFireManager fire;


        private InputManager input;

        // Start is called before the first frame update
        void Start()
        {
            move = GetComponent<MovementBehaviour>();

            turret = GetComponent<TurretRotateBehaviour>();


            fire = GetComponent<BarrelFireManager>();
        }


        private void OnEnable()
        {
            // GameObject.Find only returns active objects, so if InputManager is inactive at
            // enable time, nothing is registered until the next OnEnable.
            GameObject input_handler = GameObject.Find("InputManager");
            if (input_handler != null)
            {
                input = input_handler.GetComponent<InputManager>();
                Register();
            }
        }

        private void OnDisable()
        {
            Unregister();
        }

        private void Register()
        {
            if (input != null)
            {
                input.Joystick_Left += Input_Joystick_Left;
                input.Joystick_Right += Input_Joystick_Right;
                input.Fire1 += Input_Fire1;
            }
        }

        private void Unregister()
        {
            if (input != null)
            {
                input.Joystick_Left -= Input_Joystick_Left;
                input.Joystick_Right -= Input_Joystick_Right;
                input.Fire1 -= Input_Fire1;
            }
        }



        private void Input_Fire1(object sender, System.EventArgs e)
        {
            fire?.Fire();
        }

        /// <summary>
        /// Left stick x turns the hull and y drives it forward or back.
        /// </summary>
        private void Input_Joystick_Left(object sender, Vector2 e)
        {
            if (move != null)
            {
                move.Rotate(e.x);
                move.Move(e.y);
            }
        }

        /// <summary>
        /// Right stick x turns the turret and y tilts the barrel.
        /// </summary>
        private void Input_Joystick_Right(object sender, Vector2 e)
        {
            if (turret != null)
            {
                turret.TurretRotateInput(e.x);
                turret.BarrelRotateInput(e.y);
            }
        }


        // Update is called once per frame
        void Update()
        {

        }
    }
}
