/*
 * Declares a delegate that receives a CommandState, and three interfaces that each set a first,
 * second or third value from a string.
 */
using UnityEngine;

namespace Renlelor.Town.Programs
{
    public delegate void StateChangeDelegate(CommandState state);

    public interface ISetValue1
    {
        void SetValue1(string value);
    }

    public interface ISetValue2
    {
        void SetValue2(string value);
    }

    public interface ISetValue3
    {
        void SetValue3(string value);
    }
}
