using System.IO;

namespace Alrinor.Common.IO
{
    /// <summary>
    /// Helper class for directory paths.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Uses the platform's separator throughout the path and ends it with exactly one separator,
        /// so that a file name can be appended directly.
        /// </summary>
        /// <param name="path">directory path to standardize</param>
        public static void StandardizePath(ref string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)
                       .TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Standardizes the path (see <see cref="StandardizePath"/>) and creates the directory.
        /// </summary>
        /// <param name="path">directory path</param>
        /// <returns>the standardized path</returns>
        public static string StandardizeAndCreate(string path)
        {
            StandardizePath(ref path);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
