/*
 * Defines the base for executable program commands and the pieces they share: a command list type,
 * the result object a command returns while it runs, and a global state machine for move events. A
 * command starts its work in ExecuteCommand, registers each tween, delay or task it starts through
 * the Add setters, and switches its ExecuteResult to Completed when done. StopExecuteCommand
 * releases everything registered so far.
 */
using System;
using System.Collections.Generic;
using Aquaivy.Unity;
using UnityEngine;
using Newtonsoft.Json;
using Aquaivy.Core.Common;

namespace Renlelor.Town.Programs
{
    public class CommandList : LinkedList<Command>
    {

    }

    public abstract class Command
    {
        [JsonIgnore]
        public Player Player { get; set; }
        protected List<TweenLite> allTweens = new List<TweenLite>();
        protected List<DelayTask> allDelays = new List<DelayTask>();
        protected List<TaskLite> allTasks = new List<TaskLite>();

        public abstract CommandType Type { get; }

        public abstract ExecuteResult ExecuteCommand();

        public virtual void StopExecuteCommand()
        {
            allTweens.ForEach(o => o.Release());
            allDelays.ForEach(o => o.Release());
            allTasks.ForEach(o => o.Release());
        }

        /// <summary>
        /// Write-only property: each assignment appends to the list instead of replacing, so
        /// StopExecuteCommand can release every tween started by any run.
        /// </summary>
        public TweenLite AddTween
        {
            set { allTweens.Add(value); }
        }

        public DelayTask AddDelay
        {
            set { allDelays.Add(value); }
        }

        public TaskLite AddTask
        {
            set { allTasks.Add(value); }
        }
    }

    public class ExecuteResult
    {
        public ExecutingState ExecutingState;
        public ResultType Result;
        public int IntegerValue;
        public int FloatValue;

        public ExecuteResult()
        {
            ExecutingState = ExecutingState.Executing;
            Result = ResultType.Default;
        }

        public void Complete()
        {
            ExecutingState = ExecutingState.Completed;
        }
    }

    public enum CommandState
    {
        None,
        BeginMove,
        EndMove
    }

    public class CommandStateMachine : Singleton<CommandStateMachine>
    {
        private CommandStateMachine() { }

        public delegate void StateChangeDelegate(CommandState state);

        public event StateChangeDelegate StateChange;

        public CommandState CurrentState = CommandState.None;

        /// <summary>
        /// Stores the state before raising StateChange, so handlers that read CurrentState see the
        /// new value.
        /// </summary>
        public void UpdateState(CommandState state)
        {
            CurrentState = state;
            StateChange?.Invoke(state);
        }
    }
}
