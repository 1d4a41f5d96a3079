namespace Renlelor.Town.Programs
{
    /// <summary>
    /// Phases of a move, in order; BeginMove is the default value.
    /// </summary>
    public enum CommandState
    {
        BeginMove,
        Moving,
        EndMove
    }
}
