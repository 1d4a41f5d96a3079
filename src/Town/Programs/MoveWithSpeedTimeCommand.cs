/*
 * Moves the player forward by Speed times Time times 0.25 over a tween lasting Time times 1000,
 * and brackets the move with BeginMove and EndMove on the shared state machine.
 */
using Aquaivy.Core.Common;
using Aquaivy.Unity;
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public class MoveWithSpeedTimeCommand : Command
    {
        public float Speed { get; set; } = 1;
        public float Time { get; set; } = 1;
        public override CommandType Type { get { return CommandType.Motion; } }

        public MoveWithSpeedTimeCommand()
        {
        }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();

            var from = Player.transform.localPosition;
            var to = from + Player.transform.forward * Speed * 0.25f * Time;

            // The cast truncates; Time 1.5 gives 1500, and with Speed 2 the player then covers
            // 0.75 units.
            int duration = (int)(Time * 1000);

            Singleton<CommandStateMachine>.Instance.UpdateState(CommandState.BeginMove);
            AddTween = TweenLite.To(from, to, duration, Cubic.EaseOut,
            (v) =>
            {
                Player.transform.localPosition = v;
            }, () =>
            {
                ret.Complete();
                Singleton<CommandStateMachine>.Instance.UpdateState(CommandState.EndMove);
            });
            return ret;
        }
    }
}   
