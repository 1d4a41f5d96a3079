/*
 * Holds a condition command and a Wait value. Executing it runs the condition once and returns a
 * new result that this method leaves in the Executing state.
 */
using System;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class IfElseCommand : Command
    {
        Command conditionCommand;
        Command conditionTrueCommand;
        Command conditionFalseCommand;
        public override CommandType Type { get { return CommandType.Control; } }

        public IfElseCommand(Command conditionCommand)
        {
            this.conditionCommand = conditionCommand;
        }

        public float Wait { get; set; }
        /// <summary>
        /// Reads and writes the same field the constructor sets, so either path can supply the
        /// condition.
        /// </summary>
        public Command ConditionCommand { get { return conditionCommand; } set { conditionCommand = value; } }

        public override ExecuteResult ExecuteCommand()
        {
            var ret = new ExecuteResult();
            conditionCommand.ExecuteCommand();
            return ret;
        }
    }
}
