using System;
using System.Linq;
using System.Text;
using Alrinor.Common.NativeWin;
using System.IO;
using System.Reflection;
using log4net;

namespace Alrinor.Common.IO
{
    /// <summary>
    /// Helper class used to catch unhandled exceptions and to write a 
    /// mini dump file and a log message to the log file. 
    /// </summary>
    public class DumpHelper
    {
        #region class members
        private static string ms_strPath;
        private static string ms_strFileNameId;
        
        /// <summary>
        /// Log4Net logger
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion class members

        //------------------------------------------------------------------------

        #region Properties
        public static string FilePath
        {
            set
            {
                ms_strPath = value;
            }
        }

        public static string FileNameId
        {
            set
            {
                ms_strFileNameId = value;
            }
        }
        #endregion

        //----------------------------------------------------------

        #region public static methods



        public static void InitDumpSupport(string strFilePath,
            string strFileNameId)
        {
            // The first call with a non-empty path wins, and later calls neither change the
            // settings nor add a second handler. A non-empty FilePath set beforehand also keeps
            // the handler from being attached.
            if (!string.IsNullOrEmpty(ms_strPath))
            {
                // is already initiated
                return;
            }
            ms_strPath = strFilePath;
            ms_strFileNameId = strFileNameId;
            // add dump event handler
            AppDomain appDomain = System.AppDomain.CurrentDomain;
            // UnhandledException is raised just before the runtime terminates the process;
            // handling it does not prevent termination.
            appDomain.UnhandledException += DomainUnhandledException;
        }



        /// <summary>
        /// Event handler for unhandled exceptions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void DomainUnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject need not be an Exception. In that case only a generic message is
                // logged.
                Exception ex = e.ExceptionObject as Exception;
                string strLogMessage;
                if (null != ex)
                {
                    StringBuilder strExceptionMessage = new StringBuilder();
                    // The full ToString of each level, including its stack trace, is logged, with
                    // a blank line between nesting levels.
                    do
                    {
                        strExceptionMessage.AppendLine(ex.ToString());
                        strExceptionMessage.AppendLine(""); // seperate nested exceptions
                        ex = ex.InnerException;
                    }
                    while (null != ex);
                    strLogMessage = string.Format("{0}Unhandled exception:{0}{1}.",
                        Environment.NewLine, strExceptionMessage);
                }
                else
                {
                    strLogMessage = string.Format("{0}Unhandled exception.{0}",
                        Environment.NewLine);
                }
                // the mini dump should be visible in the log file
                m_log.Fatal(strLogMessage);
                // generate unique mini dump file
                string strAppName = Assembly.GetEntryAssembly().FullName.Split(',').ElementAt(0);
                // The dump is named {app}_{version}_{time}{id}.dmp. The version is the application's,
                // the time is UTC in the yyyyMMddHHmmss format, and the id is left out when it is
                // empty.
                string strDestPath = ms_strPath;
                PathHelper.StandardizePath(ref strDestPath);
                if (false == Directory.Exists(strDestPath))
                {
                    Directory.CreateDirectory(strDestPath);
                }
                DateTime now = DateTime.UtcNow;
                string strTime = now.ToString("yyyyMMddHHmmss");
                string strVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
                string strFileName = string.Format("{0}_{1}_{2}{3}.dmp",
                    strAppName, strVersion, strTime, string.IsNullOrEmpty(ms_strFileNameId) ? "" : ms_strFileNameId);
                // MiniDumpWithFullMemory includes the process memory, so the file can be large.
                WinApi.MiniDumpToFile(strDestPath + strFileName, WinApi.MINIDUMP_TYPE.MiniDumpWithFullMemory);

                #region generate message file
                // The description file shares the dump's base name, so the two files can be
                // matched up.
                strFileName = strFileName.Replace(".dmp", ".description");
                using (StreamWriter sw = File.CreateText(strDestPath + strFileName))
                {
                    sw.WriteLine(strLogMessage);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure while writing the dump is logged before it is rethrown.
                m_log.Fatal("Exception in DomainUnhandledException", ex);
                // don't generate an endless loop in dump generation
                throw;
            }
        }
        #endregion
    }
}
