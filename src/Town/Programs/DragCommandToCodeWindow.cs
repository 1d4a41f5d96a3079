/*
 * Lets a palette block be dragged into the code area. Beginning a drag closes the library, shows
 * the remove strip and the editor, leaves a copy in the original slot and detaches the block's
 * command from the code view. Each drag step moves the block and reports it to the code view.
 * Ending the drag adds the command if the pointer is inside the code area, otherwise it destroys
 * the block. A static list of live instances lets CanDrag switch dragging for every block at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlelor.Town.Programs
{
    public class DragCommandToCodeWindow : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public bool canDrag = true;
        public Transform parent_moving;
        public Transform parent_drop;
        CommandUI commandui;
        bool instanceCreated;
        Vector2 offset;
        static List<DragCommandToCodeWindow> scripts = new List<DragCommandToCodeWindow>();

        void Awake()
        {
            scripts.Add(this);
            commandui = GetComponent<CommandUI>();
        }

        void Start()
        {
        }

        void OnDestroy()
        {
            scripts.Remove(this);
        }

        public static void CanDrag(bool canDrag)
        {
            scripts.ForEach((o) => { o.canDrag = canDrag; });
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!canDrag)
                return;
            // Keeps the gap between the press point and the block, so the block stays under the
            // same spot of the pointer instead of jumping its pivot there.
            offset = eventData.pressPosition - new Vector2(transform.position.x, transform.position.y);

            CommandBehaviour.Instance.HideAllCommandScrollView();
            CommandBehaviour.Instance.ShowRemoveRect();
            ProgramUIBehaviour.Instance.ShowEditor();

            CreateInstance();
            transform.SetParent(parent_moving);

            CodeViewBehaviour.Instance.RemoveCommand(commandui);
        }

        void CreateInstance()
        {
            // Only the first drag of this block leaves a copy behind; later drags of the same
            // block move it without cloning.
            if (instanceCreated)
                return;
            instanceCreated = true;
            int index = transform.GetSiblingIndex();
            GameObject instance = Instantiate(gameObject, transform.parent, false);
            // Puts the copy at the dragged block's old sibling index, so the palette order stays
            // unchanged.
            instance.transform.SetSiblingIndex(index);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!canDrag)
                return;
            transform.position = eventData.position - offset;
            CodeViewBehaviour.Instance.Moving(commandui);

            float x = eventData.pointerCurrentRaycast.screenPosition.x;
            float y = eventData.pointerCurrentRaycast.screenPosition.y;
            float sx = Screen.width;
            float sy = Screen.height;

            float rx = x / sx;
            float ry = y / sy;
            Debug.Log($"OnDrag     {rx}  {ry}");
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!canDrag)
                return;
            transform.SetParent(parent_drop);
            if (CommandBehaviour.IsInCodeRectWindow(eventData))
            {
                CodeViewBehaviour.Instance.AddCommand(commandui);
            }
            else
            {
                DestroyImmediate(gameObject, true);
            }
            CommandBehaviour.Instance.HideRemoveRect();
        }
    }
}
