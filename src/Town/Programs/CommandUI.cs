/*
 * Attaches a Command to a UI block; subclasses build it in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Town.Programs
{
    public class CommandUI : MonoBehaviour
    {
        public Command command;

        protected virtual void Start()
        {
        }
    }
}
