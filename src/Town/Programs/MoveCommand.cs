/*
 * Slides the player forward by Step times 0.25 over a 500-long cubic ease-out tween, e.g. Step 4
 * moves 1 unit. The shared state machine receives BeginMove before the tween and EndMove after it
 * completes.
 */
using Aquaivy.Core.Common;
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class MoveCommand : Command
    {
        public float Step { get; set; } = 1;
        public override CommandType Type { get { return CommandType.Motion; } }

        public MoveCommand()
        {
        }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();

            var from = Player.transform.localPosition;
            var to = from + Player.transform.forward * Step * 0.25f;

            Singleton<CommandStateMachine>.Instance.UpdateState(CommandState.BeginMove);
            AddTween = TweenLite.To(from, to, 500, Cubic.EaseOut,
            (v) =>
            {
                Player.transform.localPosition = v;
            }, () =>
            {
                // Completes the result before announcing EndMove, so the result is already done
                // when StateChange handlers run.
                ret.Complete();
                Singleton<CommandStateMachine>.Instance.UpdateState(CommandState.EndMove);
            });
            return ret;
        }
    }
}
