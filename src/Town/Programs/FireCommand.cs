/*
 * Asks the player's BarrelFireManager to fire when one is attached, then completes after a
 * 200-long delay either way, so the following commands wait briefly after each shot.
 */
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class FireCommand : Command
    {
        public GameObject Shell;
        public int Force = 100;
        public override CommandType Type { get { return CommandType.Motion; } }
        public FireCommand()
        {
        }
        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            var fireManager = Player.transform.GetComponent<BarrelFireManager>();
            if (fireManager != null)
            {
                fireManager.Fire();
            }
            AddDelay = DelayTask.Invoke(() =>
            {
                ret.Complete();
            }, 200);

            return ret;
        }
    }
}
