/*
 * Fires a set of BarrelFireBehaviour barrels either all at once (Volley) or one per call in turn
 * (Alternate), as chosen by FireMode at each Fire call.
 */
using UnityEngine;
using Renlelor.Common;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// 炮管发射器
    /// </summary>
    public class BarrelFireManager : TaskMonoBehaviour
    {
        [SerializeField]
        private BarrelFireBehaviour[] BarrelFires;


        public FireModes FireMode = FireModes.Alternate;


        public enum FireModes
        {
            Volley,
            Alternate,
        }

        /// <summary>
        /// Index of the next barrel to fire in Alternate mode; with two barrels, successive calls
        /// fire 0, 1, 0, 1.
        /// </summary>
        private int lastFireIndex = 0;



        protected override void Start()
        {
            
        }

        protected override void Update()
        {

        }

        public void Fire()
        {
            if (FireMode == FireModes.Volley)
            {
                VolleyFire();
            }
            else if (FireMode == FireModes.Alternate)
            {
                AlternateFire();
            }
        }

        private void VolleyFire()
        {
            foreach (var fire in BarrelFires)
            {
                fire.Fire();
            }
        }

        private void AlternateFire()
        {
            // Alternate mode needs at least one entry in BarrelFires.
            BarrelFires[lastFireIndex].Fire();

            if (++lastFireIndex >= BarrelFires.Length)
            {
                lastFireIndex = 0;
            }
        }
    }
}
