/*
 * Runs the condition command synchronously and reads its Result at once, so a condition must set
 * Result inside ExecuteCommand. The body list runs as a separate coroutine on GameManager, and its
 * end callback completes this command's result.
 */
using System;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// Runs the condition; when it is True, runs FuncCommands and completes after them.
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
                ret.ExecutingState = ExecutingState.Completed;
            }
            else
            {
                GameManager.Instance.StartCoroutine(ProgramExecutor.ExecuteCommandsCoroutine(FuncCommands, ret.Complete));
            }
            return ret;
        }
    }
}
