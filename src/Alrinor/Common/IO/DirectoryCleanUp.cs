using System;
using System.Diagnostics;
using System.Reflection;
using log4net;
using System.IO;

namespace Alrinor.Common.IO
{
    /// <summary>
    /// Class for helping to clean up a directory.
    /// </summary>
    public class DirectoryCleanUp
    {
        //------------------------------------------------------------------------

        #region Private Members

        /// <summary>
        /// Log4Net logger
        /// </summary>
        private static ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        //------------------------------------------------------------------------

        #region Public Methods

        /// <summary>
        /// Delete all files in a directory which have a modification date older than a given input parameter.
        /// If the directory is empty at the end, this empty directory will be deleted to through an exception an error.
        /// </summary>
        /// <param name="directory">directory to process</param>
        /// <param name="modificationDateOlderThan">date to compare with</param>
        /// <param name="recursive">should the scanning be processed recursive</param>
        /// <returns>true if success</returns>
        public static bool CleanUpDirectory(string directory, DateTime modificationDateOlderThan, bool recursive, string directoryToKeep)
        {
            try
            {
                m_log.Debug("called");

                // Bad input is reported as false rather than thrown.
                if (String.IsNullOrEmpty(directory))
                {
                    m_log.Error("called with null parameter as directory");
                    return false;
                }

                if (!Directory.Exists(directory))
                {
                    m_log.ErrorFormat("called with not existing directory '{0}'", directory);
                    return false;
                }

                // The cutoff is converted to UTC to match LastWriteTimeUtc, and a value of Kind
                // Unspecified is treated as local time. Recursive calls receive the UTC value,
                // which ToUniversalTime leaves unchanged.
                modificationDateOlderThan = modificationDateOlderThan.ToUniversalTime();

                // Subdirectories are handled before files, so that subdirectories emptied by the
                // recursive call are already gone when this directory is tested for emptiness.
                if (recursive)
                {
                    // first handle directories
                    foreach (string subdir in Directory.GetDirectories(directory))
                    {
                        // check if empty = no files and no sub-directories
                        if (Directory.GetDirectories(subdir).Length == 0 && Directory.GetFiles(subdir).Length == 0)
                        {
                            // delete empty directory
                            Directory.Delete(subdir);
                        }
                        else
                        {
                            // clean up sub-diroctories recursive
                            if (false == DirectoryCleanUp.CleanUpDirectory(subdir, modificationDateOlderThan, recursive, directoryToKeep))
                            {
                                // The first failing subdirectory ends the whole scan with false.
                                // The remaining subdirectories and this directory's files are left
                                // untouched.
                                return false;
                            }
                        }
                    }


                }

                // now handle all files within the current directory
                foreach (string file in Directory.GetFiles(directory))
                {
                    FileInfo fi = new FileInfo(file);


                    // Only files strictly older than the cutoff are removed; a file written
                    // exactly at the cutoff is kept.
                    if (fi.LastWriteTimeUtc < modificationDateOlderThan)
                    {
                        m_log.InfoFormat("removing file '{0}'", fi.FullName);
                        fi.Delete();
                    }
                }

                // check if directory is empty now and delete too
                // assumption therefore sub-directories have been deleted in the code above
                if (Directory.GetFiles(directory).Length == 0 && Directory.GetDirectories(directory).Length == 0 && (directory != directoryToKeep))
                {
                    // The top-level directory is removed too once it is empty. directoryToKeep is
                    // compared as an exact string, so only that exact spelling of the path is
                    // protected.
                    Directory.Delete(directory);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any IO or access error becomes false. Files deleted before the error stay
                // deleted.
                m_log.Error("problem when cleaning up directory tree", ex);
                return false;
            }
            finally
            {
                m_log.Debug("done");
            }

        }
        #endregion

    }
}
