// Replacement of the Aquaivy framework's PathEx, written from this project's calls.
using System.IO;

namespace Aquaivy.Core.Utilities
{
    public static class PathEx
    {
        /// <summary>
        /// "GameLevel/Config/guide_1.csv" gives "GameLevel/Config/guide_1".
        /// </summary>
        public static string GetPathWithoutExtension(string path)
        {
            path = path.Replace('\\', '/');
            return path.Substring(0, path.Length - Path.GetExtension(path).Length);
        }
    }
}
