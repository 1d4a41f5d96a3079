/*
 * Central point for running a user program. StartProgram converts the code view's blocks into the
 * current executor's Code, starts it and raises the static ProgramStarted event. ProgramStoped is
 * raised only from the executor's programEnd callback, which SetProgramExecutor installs. An
 * executor must be set before start, stop or clear is called.
 */
using System;
using UnityEngine;
using Renlelor.Town;
using Renlelor.Town.Programs;

namespace Renlelor.Academy.Programs
{
    public class ProgramManager : MonoBehaviour
    {
        public static ProgramManager Instance;

        public CodeViewBehaviour codeView;

        ProgramExecutor executor;

        public static event EventHandler ProgramStarted;
        public static event EventHandler ProgramStoped;

        void Start()
        {
            Instance = this;
        }

        public void SetProgramExecutor(ProgramExecutor executor)
        {
            this.executor = executor;
            // Overwrites any earlier callback on this executor, so the program's end raises
            // ProgramStoped.
            executor.programEnd = () =>
            {
                ProgramStoped?.Invoke(this, EventArgs.Empty);
            };
        }

        public void StartProgram()
        {
            GenerateCode();

            executor.StartProgram();
            ProgramStarted?.Invoke(this, EventArgs.Empty);
        }

        public void StopProgram()
        {
            executor.StopProgram();
        }

        void Update()
        {

        }

        public void ClearCommands()
        {
            executor.Code.Clear();
            codeView.ClearCommands();
        }

        public void ResetModel()
        {

        }

        public void GenerateCode()
        {
            executor.Code = codeView.GenerateCode();
        }
    }
}
