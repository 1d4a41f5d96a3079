/*
 * Plain holder that pairs the executing object with its transform, which commands move and rotate.
 */
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class Player
    {
        public GameObject gameObject;
        public Transform transform;
    }
}
