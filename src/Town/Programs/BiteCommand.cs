/*
 * Plays the player's bite animation, then cross-fades back to idle and completes the returned
 * result once an 1100-long cubic tween ends, so the executor waits out the animation.
 */
using UnityEngine;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class BiteCommand : Command
    {
        public override CommandType Type { get { return CommandType.Looks; } }

        public BiteCommand()
        {
        }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            var anim = Player.transform.GetComponent<Animation>();
            anim.Play("bite");
            // The tween drives nothing; its empty update step makes it serve only as a timer whose
            // completion callback ends the command.
            AddTween = TweenLite.To(0f, 1f, 1100, Cubic.EaseOut,
            (v) =>
            {
            }, () =>
            {
                anim.CrossFade("idle");
                ret.Complete();
            });
            return ret;
        }
    }
}
