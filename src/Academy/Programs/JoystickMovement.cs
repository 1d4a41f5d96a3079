using UnityEngine;
using UnityEngine.EventSystems;

namespace Renlelor.Academy.Programs
{
    /// <summary>
    /// On-screen stick: a drag sets the pointer's offset from the centre over the radius, no longer
    /// than 1; the end of the drag sets it back to zero.
    /// </summary>
    public class JoystickMovement : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private float radius = 100;

        private Vector2 input;

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 center = transform.position;
            input = Vector2.ClampMagnitude((eventData.position - center) / radius, 1);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            input = Vector2.zero;
        }

        public float HorizontalInput()
        {
            return input.x;
        }

        public float VerticalInput()
        {
            return input.y;
        }
    }
}
