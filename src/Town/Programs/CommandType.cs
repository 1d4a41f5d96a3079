/*
 * The categories a program command can belong to, such as motion or control.
 */
namespace Renlelor.Town.Programs
{
    public enum CommandType
    {
        Motion,
        Looks,
        Sound,
        Event,
        Control,
        Operators,
        Variable
    }
}
