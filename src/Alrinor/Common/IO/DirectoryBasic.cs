using System;
using System.IO;

namespace Alrinor.Common.IO
{
    /// <summary>
    /// Helper class for directories.
    /// </summary>
    public static class DirectoryBasic
    {
        /// <summary>
        /// Checks whether a directory lies on a local fixed drive.
        /// </summary>
        /// <param name="path">directory path</param>
        /// <param name="bMayNotExist">true if the directory need not exist yet</param>
        /// <returns>true for a rooted path on a local fixed drive; false otherwise, also for network paths</returns>
        public static bool IsDirectoryOnLocalDrive(string path, bool bMayNotExist)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path) || path.StartsWith(@"\\") || path.StartsWith("//"))
                {
                    return false;
                }
                if (!bMayNotExist && !Directory.Exists(path))
                {
                    return false;
                }
                return new DriveInfo(Path.GetPathRoot(path)).DriveType == DriveType.Fixed;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
