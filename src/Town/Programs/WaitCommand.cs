/*
 * Pauses a program by scheduling a delay of Wait times 1000 and marking its result Completed when
 * the delay fires, so the executor holds the next command until then; the cast truncates, e.g. 1.5
 * gives 1500.
 */
using System;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class WaitCommand : Command
    {
        public WaitCommand(float wait)
        {
            Wait = wait;
        }

        public float Wait { get; set; }
        public override CommandType Type { get { return CommandType.Control; } }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            AddDelay = DelayTask.Invoke(() =>
            {
                ret.ExecutingState = ExecutingState.Completed;
            }, (int)(Wait * 1000));
            return ret;
        }
    }
}
