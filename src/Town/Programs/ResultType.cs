/*
 * A result value with a Default member alongside True and False.
 */
namespace Renlelor.Town.Programs
{
    public enum ResultType
    {
        Default,
        True,
        False
    }
}
