/*
 * Runs its loop as a coroutine on GameManager and returns a result that the loop's callback marks
 * Completed. Each pass executes the condition synchronously and reads its Result at once. The body
 * list runs as its own coroutine, which the loop polls every frame through a completion flag
 * before checking again.
 */
using System;
using System.Collections.Generic;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    /// <summary>
    /// Checks Condition and completes if it is True; else runs FuncCommands and checks again.
    /// </summary>
    public class RepeatUntilCommand : Command
    {
        public override CommandType Type { get { return CommandType.Control; } }
        public CommandList FuncCommands = new CommandList();
        public Command Condition { get; set; }

        public RepeatUntilCommand()
        {
        }

        public override ExecuteResult ExecuteCommand()
        {
            ExecuteResult ret = new ExecuteResult();
            GameManager.Instance.StartCoroutine(ExecuteCommandCoroutine(()=> {
                ret.ExecutingState = ExecutingState.Completed;
            }));
            return ret;
        }

        /// <summary>
        /// Declared as IEnumerator&lt;int&gt;; Unity coroutines accept it because it is also an
        /// IEnumerator, and each yielded 1 just waits one frame, as null would.
        /// </summary>
        IEnumerator<int> ExecuteCommandCoroutine(Action callback)
        {
            ExecuteResult conditionResult = new ExecuteResult();
            do
            {
                conditionResult = Condition.ExecuteCommand();
                if (conditionResult.Result == ResultType.True)
                {
                    conditionResult.ExecutingState = ExecutingState.Completed;
                    callback?.Invoke();
                    yield break;
                }
                bool completed = false;
                GameManager.Instance.StartCoroutine(ProgramExecutor.ExecuteCommandsCoroutine(FuncCommands, () => completed = true));
                do
                {
                    yield return 1;
                }
                while (!completed);
            }
            while (conditionResult.Result != ResultType.True);
        }
    }
}
