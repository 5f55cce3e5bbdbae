using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace Alrinor.Common.NativeWin
{
    /// <summary>
    /// Calls into the Windows API.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// Log4Net logger
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Kind of information written into a mini dump.
        /// </summary>
        public enum MINIDUMP_TYPE
        {
            MiniDumpWithFullMemory = 2
        }

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, MINIDUMP_TYPE dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>
        /// Writes a mini dump of the current process into a file.
        /// </summary>
        /// <param name="fileName">file to write</param>
        /// <param name="dumpType">kind of dump</param>
        /// <returns>true if the dump was written; false if it failed or dbghelp.dll is not available</returns>
        public static bool MiniDumpToFile(string fileName, MINIDUMP_TYPE dumpType)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                using (Process process = Process.GetCurrentProcess())
                {
                    return MiniDumpWriteDump(process.Handle, (uint)process.Id, fs.SafeFileHandle, dumpType,
                        IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                m_log.Error("mini dump not written", ex);
                File.Delete(fileName);
                return false;
            }
        }
    }
}
