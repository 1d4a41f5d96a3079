/*
 * The run state of a command: not started, running, or finished.
 */
namespace Renlelor.Town.Programs
{
    public enum ExecutingState
    {
        NonExecution,
        Executing,
        Completed
    }
}
