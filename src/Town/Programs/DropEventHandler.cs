using UnityEngine;
using UnityEngine.EventSystems;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// Logs drops onto this object.
    /// </summary>
    public class DropEventHandler : MonoBehaviour, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            Debug.Log("+++++++++++++++OnDrop  " + name);
        }

        // Start is called before the first frame update
        void Start()
        {
            
        }
    }
}
