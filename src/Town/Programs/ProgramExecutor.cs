/*
 * Runs a Code program on this object. StartProgram binds every command to this object's Player and
 * raises a flag; the next Update starts one coroutine that runs each command list in order, waits
 * for each list to finish, then calls StopProgram. Commands within a list run one after another,
 * each polled every frame until its result leaves Executing. StopProgram halts both coroutines,
 * releases every command's tweens, delays and tasks, and fires programEnd.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class ProgramExecutor : MonoBehaviour
    {
        public Code Code { get; set; } = new Code();
        public Action programEnd;
        bool isStartingProgram;
        bool isCommandExecuting;
        public Player player { get; private set; }
        /// <summary>
        /// Static: it holds the last list coroutine started through ExecuteCommands by any
        /// executor, and StopProgram stops that one.
        /// </summary>
        static Coroutine coroutineProgram;
        Coroutine coroutineCommands;

        void Awake()
        {
            player = new Player();
            player.transform = transform;
            player.gameObject = gameObject;
        }

        public void StartProgram()
        {
            isStartingProgram = true;
            Code.ForEach((c) => c.Player = player);
        }

        public void StopProgram()
        {
            Debug.Log("ProgramExecutor.StopProgram");
            isStartingProgram = false;
            isCommandExecuting = false;
            if (coroutineProgram != null)
            {
                GameManager.Instance.StopCoroutine(coroutineProgram);
                coroutineProgram = null;
            }
            if (coroutineCommands != null)
            {
                StopCoroutine(coroutineCommands);
                coroutineCommands = null;
            }
            StopExecuteCommands();
            programEnd?.Invoke();
        }

        void StopExecuteCommands()
        {
            Code.ForEach((c) => c.StopExecuteCommand());
        }

        void Update()
        {
            if (!isStartingProgram)
                return;

            if (isCommandExecuting)
                return;
            // Set before starting the run so later frames do not launch a second one; StopProgram
            // clears it along with the start flag.
            isCommandExecuting = true;
            coroutineCommands = StartCoroutine(ExecuteCommands(() =>
            {
                StopProgram();
            }));
        }

        public IEnumerator ExecuteCommands(Action callback)
        {
            foreach (var item in Code.CommandLists)
            {
                bool hasExecuted = false;
                ExecuteCommands(item, () => hasExecuted = true);
                while (!hasExecuted)
                {
                    yield return null;
                }
            }
            callback?.Invoke();
        }

        public static void ExecuteCommands(CommandList list, Action callback)
        {
            coroutineProgram = GameManager.Instance.StartCoroutine(ExecuteCommandsCoroutine(list, callback));
        }

        public static IEnumerator ExecuteCommandsCoroutine(CommandList list, Action callback)
        {
            foreach (var command in list)
            {
                var result = command.ExecuteCommand();
                // An Event command whose result is not True ends the whole list early, and the
                // callback is still called so the caller stops waiting.
                if (command.Type == CommandType.Event && result.Result != ResultType.True)
                {
                    callback?.Invoke();
                    yield break;
                }
                while (result.ExecutingState == ExecutingState.Executing)
                {
                    yield return null;
                }
            }
            callback?.Invoke();
        }
    }
}
