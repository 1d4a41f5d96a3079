using Renlelor.Academy;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// "Assembly" and "GameLevel": the base academy's screens, each with its behaviour.
    /// </summary>
    public static class CourseScenes
    {
        public static void BuildAssembly()
        {
            new GameObject("Assembly").AddComponent<AssemblyBehaviour>();
        }

        public static void BuildGameLevel()
        {
            new GameObject("GameLevel").AddComponent<GameLevelBehaviour>();
        }
    }
}
