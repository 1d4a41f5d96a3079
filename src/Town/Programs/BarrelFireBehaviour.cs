/*
 * Fires one gun barrel: plays a shot sound, launches a shell prefab from the fire point, briefly
 * shows a muzzle effect, and kicks the barrel back along its local z axis before easing it home.
 * Start records the barrel's resting z, and every recoil returns the barrel to that value.
 */
using UnityEngine;
using Renlelor.Common;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class BarrelFireBehaviour : TaskMonoBehaviour
    {
        [Header("Barrel")]
        [SerializeField]
        private Transform Barrel;
        [SerializeField]
        private Transform FirePosition;

        [Header("Shell")]
        [SerializeField]
        private GameObject Shell;
        [SerializeField]
        private float FireForce = 10;

        [Header("FireEffect")]
        [SerializeField]
        private GameObject FireEffect;

        private float barrelOriginalPositionZ;
        [SerializeField]
        private float FireRecoilDistance = 0.1f;

        [SerializeField]
        private float DelayHideEffectTime = 1;



        protected override void Start()
        {
            if (Barrel != null)
            {
                barrelOriginalPositionZ = Barrel.localPosition.z;
            }
        }


        protected override void Update()
        {

        }

        public void Fire()
        {
            Audio.PlayResource("Audios/Tank/TankFire01.mp3");

            if (Shell != null)
            {
                // When Shell is set, FirePosition must also be set, and the prefab must carry a
                // Rigidbody to receive the launch force.
                GameObject ins_shell = Instantiate(Shell, FirePosition.position, FirePosition.rotation);
                ins_shell.GetComponent<Rigidbody>().AddForce(FirePosition.forward * FireForce);

                // Each spawned shell gets its own delayed destroy, so rapid fire leaves several
                // shells alive at once.
                AddDelay = DelayTask.Invoke(() =>
                {
                    Destroy(ins_shell);
                }, 1000);
            }

            if (FireEffect != null)
            {
                FireEffect.SetActive(true);

                AddDelay = DelayTask.Invoke(() =>
                {
                    FireEffect.SetActive(false);
                }, 1000);
            }

            if (Barrel != null)
            {
                // The target comes from the stored resting z, not the current one. With a rest of
                // 0.5 and a recoil of 0.1, the barrel goes to 0.4 over 50, then back to 0.5 over
                // 200. Firing again mid-recoil therefore doesn't shift the rest position.
                float targetZ = barrelOriginalPositionZ - FireRecoilDistance;

                AddTween = TweenLite.To(Barrel.localPosition.z, targetZ, 50, Linear.EaseIn, (v) =>
                 {
                     Barrel.SetZ(v);
                 }, () =>
                 {
                     AddTween = TweenLite.To(Barrel.localPosition.z, barrelOriginalPositionZ, 200, Linear.EaseIn, (v) =>
                      {
                          Barrel.SetZ(v);
                      }, () =>
                      {

                      });
                 });


            }
        }
    }
}
