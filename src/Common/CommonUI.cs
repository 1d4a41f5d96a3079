/*
 * A singleton component through the UnitySingleton base, adding no members of its own.
 */
using UnityEngine;
using Aquaivy.Unity;

namespace Renlelor.Common
{
    public class CommonUI : UnitySingleton<CommonUI>
    {
    }
}
