/*
 * Drives a Rigidbody from stored move and rotate inputs. Move and Rotate only record the values;
 * FixedUpdate applies them each physics step and forwards them to the track animation.
 */
using Aquaivy.Unity;
using Renlelor.Academy.Programs;
using Renlelor.Common;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    [RequireComponent(typeof(Rigidbody))]
    public class MovementBehaviour : TaskMonoBehaviour, IMovable
    {
        [SerializeField]
        private TrackMovementBehaviour trackMovement;

        [SerializeField]
        private float moveSpeed = 1.0f;

        [SerializeField]
        private float rotateSpeed = 90.0f;


        private Rigidbody rigidbody;


        private float move;
        private float rotate;

        private Vector3 velocity = Vector3.zero;
        /// <summary>
        /// Running rate-of-change state for SmoothDamp; it must persist between steps.
        /// </summary>
        private Vector3 acceleration = Vector3.zero;


        public float MoveSpeed { get => moveSpeed; set => moveSpeed = value; }
        public float RotateSpeed { get => rotateSpeed; set => rotateSpeed = value; }



        protected override void Start()
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        public void Move(float v)
        {
            move = v;
        }

        public void Rotate(float v)
        {
            rotate = v;
        }


        protected override void Update()
        {
           
        }


        private void FixedUpdate()
        {
            Vector3 targetVelocity = transform.forward * move * moveSpeed;
            // Smooth time is one physics step, and the whole vector is damped toward forward *
            // move * moveSpeed, so any sideways or vertical velocity is also pulled toward zero.
            velocity = Vector3.SmoothDamp(rigidbody.velocity, targetVelocity, ref acceleration, Time.fixedDeltaTime);
            rigidbody.velocity = velocity;

            // Degrees turned this step: rotate 1 at 90 degrees per second with a 0.02 step turns
            // 1.8 degrees about the local up axis.
            float r = rotate * rotateSpeed * Time.fixedDeltaTime;
            transform.Rotate(Vector3.up, r);


            if (trackMovement != null)
            {
                // Passes move as the track's horizontal argument and rotate as its vertical one.
                trackMovement.Move(move, rotate);
            }
        }
    }
}
