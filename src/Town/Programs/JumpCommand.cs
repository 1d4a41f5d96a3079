/*
 * Hops the player along its up axis and back by chaining two 300-long quadratic tweens, easing out
 * on the way up and easing in on the way down, and completes after landing.
 */
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class JumpCommand : Command
    {
        public float Step { get; set; } = 1;
        public override CommandType Type { get { return CommandType.Motion; } }

        public JumpCommand()
        {
        }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();

            var from = Player.transform.localPosition;
            // Height is Step times 0.25 along transform.up, e.g. Step 2 rises 0.5; the return
            // tween goes back to the saved start point.
            var to = from + Player.transform.up * Step * 0.25f;

            AddTween = TweenLite.To(from, to, 300, Quadratic.EaseOut,
            (v) =>
            {
                Player.transform.localPosition = v;
            }, () =>
            {
                AddTween = TweenLite.To(to, from, 300, Quadratic.EaseIn,
                (v) =>
                {
                    Player.transform.localPosition = v;
                }, () =>
                {
                    ret.Complete();
                });
            });
            return ret;
        }
    }
}
