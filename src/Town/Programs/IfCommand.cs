using System;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// Runs the condition and completes only when it is not True; FuncCommands never runs.
    /// </summary>
    public class IfCommand : Command
    {
        public override CommandType Type { get { return CommandType.Control; } }
        public CommandList FuncCommands = new CommandList();
        public Command Condition { get; set; }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            var result = Condition.ExecuteCommand();
            if (result.Result != ResultType.True)
            {
                // When the condition is True, ret stays Executing, so the executor waits on it
                // every frame.
                ret.ExecutingState = ExecutingState.Completed;
            }
            return ret;
        }
    }
}
