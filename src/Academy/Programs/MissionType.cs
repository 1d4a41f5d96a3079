/*
 * Two kinds of entry, a dialogue or a mission.
 */
using UnityEngine;

namespace Renlelor.Academy.Programs
{
    public enum MissionType
    {
        Dialogue,
        Mission
    }
}
