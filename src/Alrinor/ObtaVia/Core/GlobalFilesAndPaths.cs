using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Linq;

using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Appender;

using Alrinor.Common.IO;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// constants to have a easy way to work with a global used strings
    /// </summary>
    public class GlobalFilesAndPaths
    {
        /// <summary>the global log instance for this file. Do not use this instance for logging. (copy&paste creates not the correct type)</summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region exes.

        /// <summary>the service name for the controller. Use this instead of a simple string.</summary>
        public const string ControllerServiceName = "Alrinor.ObtaVia.Services.Controller";

        /// <summary>the monitor exe name for the controller.</summary>
        public const string MonitorExe = "Alrinor.ObtaVia.Ui.Monitor.exe";

        /// <summary>the analyzer exe name for the controller.</summary>
        public const string AnalyzerExe = "Alrinor.ObtaVia.Ui.Analyzer.exe";

        /// <summary>the project manager exe name for the controller.</summary>
        public const string ProjectManagerExe = "Alrinor.ObtaVia.Ui.ProjectManager.exe";

        /// <summary>
        /// filename of common configuration file used by controller, MobileClient and SMS query.
        /// </summary>
        public const string ObtaViaConfig = "ObtaVia.config";

        /// <summary>
        /// filename of CoordSysManager result file used by CoordSys Calculator and CreateProject and CreateCoordSys
        /// </summary>
        public const string CoordSysManagerResultFile = "CoordSysManagerResult.txt";
        #endregion


        #region folders
        /// <summary>ObtaVia project path  (GlobalFilesAndPaths.RootPath + "Projects\\") </summary>
        public const string FolderProjects         = "Projects\\";
        /// <summary>ObtaVia config path  (GlobalFilesAndPaths.RootPath + "Configuration\\") </summary>
        public const string FolderConfiguration    = "Configuration\\";
        /// <summary>ObtaVia graphic path  (GlobalFilesAndPaths.RootPath + "Graphics\\") </summary>
        public const string FolderGraphics         = "Graphics\\";
        /// <summary>ObtaVia log path  (GlobalFilesAndPaths.RootPath + "LogFiles\\") </summary>
        public const string FolderLogFiles         = "LogFiles\\";
        /// <summary>ObtaVia scandata path  (GlobalFilesAndPaths.RootPath + "ScanData\\") </summary>
        public const string FolderScanData         = "ScanData\\";
        /// <summary>ObtaVia ObtaViaWebPush path  (GlobalFilesAndPaths.RootPath + "ObtaViaWebPush\\") </summary>
        public const string FolderObtaViaWebPush    = "ObtaViaWebPush\\";
        /// <summary>ObtaVia ComBoxSms path  (GlobalFilesAndPaths.RootPath + "ComBoxSms\\") </summary>
        private const string FolderComBoxSms       = "ComBoxSms\\";
        /// <summary>ObtaVia dump path  (GlobalFilesAndPaths.RootPath + "Dumps\\") </summary>
        private const string FolderDump            = "Dumps\\";
        /// <summary>ObtaVia database path  (GlobalFilesAndPaths.RootPath + "Databases\\") </summary>
        private const string FolderDatabase        = "Databases\\";
        /// <summary>ObtaVia FolderBackup path  (GlobalFilesAndPaths.RootPath + "Backup\\") </summary>
        private const string FolderBackup          = "Backup\\";
        /// <summary>ObtaVia LandXml path  (GlobalFilesAndPaths.RootPath + "LandXml\\") </summary>
        private const string FolderLandXml         = "LandXml\\";
        /// <summary>ObtaVia mail path  (GlobalFilesAndPaths.RootPath + "Mail\\") </summary>
        private const string FolderMail            = "Mail\\";
        /// <summary>ObtaVia data export path  (GlobalFilesAndPaths.RootPath + "QueryAndPushExport\\") </summary>
        private const string FolderQueryAndPushExport = "QueryAndPushExport\\";
        /// <summary>ObtaVia sql query path  (GlobalFilesAndPaths.RootPath + "QueryAndPushSql\\") </summary>
        private const string FolderQueryAndPushSql    = "QueryAndPushSql\\";
        /// <summary>ObtaVia data import/export path  (GlobalFilesAndPaths.RootPath + "ImportExport\\") </summary>
        private const string FolderImportExport   = "ImportExport\\";
        /// <summary>ObtaVia FolderPostProcessing path  (GlobalFilesAndPaths.RootPath + "PostProcessing\\") </summary>
        private const string FolderPostProcessing  = "PostProcessing\\";
        /// <summary>ObtaVia target capture path  (GlobalFilesAndPaths.RootPath + "TargetCapture\\") </summary>
        private const string FolderTargetCapture   = "TargetCapture\\";
        /// <summary>ObtaVia temp path  (GlobalFilesAndPaths.RootPath + "Temp\\") </summary>
        private const string FolderTemp            = "Temp\\";
        /// <summary>ObtaVia webcam path  (GlobalFilesAndPaths.RootPath + "WebCam\\") </summary>
        private const string FolderWebCam          = "WebCam\\";
        /// <summary> ObtaVia TestResults path  (GlobalFilesAndPaths.RootPath + "TestResults\\") </summary>
        private const string FolderTestResults      = "TestResults\\";
        /// <summary> ObtaVia Template path  (GlobalFilesAndPaths.RootPath + "Template\\") </summary>
        private const string FolderTemplate         = "Template\\";
        /// <summary>
        /// intergraph. folder to exchange data
        /// </summary>
        private const string FolderIntergraph = "Intergraph\\";
        /// <summary> ObtaVia web root path  (GlobalFilesAndPaths.RootPath + "wwwroot\\ObtaViaNow\\") </summary>
        private const string FolderWebRoot = "wwwroot\\ObtaViaNow\\";

        #endregion

        /// <summary>initializes the loggers.</summary>
        /// <param name="strLogFileName">The log file name.</param>
        private static void InitLogging(string strLogFileName)
        {
            // Without a name the log files are named after the running process, so each executable
            // writes its own "<process>.txt" and "<process>.Error.txt".
            string strLogFileBase = string.IsNullOrEmpty(strLogFileName) ? Process.GetCurrentProcess().ProcessName : strLogFileName;

            // The base directory is brought into the same form as the appender paths so it can be
            // found inside them and cut off below.
            string strBaseDir = AppDomain.CurrentDomain.BaseDirectory;
            PathHelper.StandardizePath(ref strBaseDir);
            // Any failure while reading the XML configuration is swallowed; the code below then
            // builds file appenders of its own when none were configured.
            try
            {
                // first try to configure from App.config
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // The log4net configuration is read from "<entry exe>.config" and watched, so
                // edits to that file take effect while the process runs.
                if (null != entryAssembly)
                {
                    // Location is the full file path of the entry executable, so appending
                    // ".config" yields the matching application configuration file.
                    string strDllPath = Path.GetFullPath(entryAssembly.Location);
                    string strLog4NetConfigFilePath = strDllPath + ".config";
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(strLog4NetConfigFilePath));
                }
                else
                {
                    // when running from test assembly, the entry assembly is null do config from log4net.config instead
                    XmlConfigurator.Configure();
                }
            }
            catch (Exception)
            {
                //initAppLog requires a config file. We are writing our own here...
            }

            // After configuration the repository holds whatever appenders the config file
            // declared, or none if it declared none or reading failed.
            ILoggerRepository iLoggerRepository = LogManager.GetRepository();

            // Appenders from the configuration are kept, but their files are moved under
            // LogFilesPath so logs follow the current root or project folder.
            if (iLoggerRepository.GetAppenders().Length > 0)
            {
                // Becomes true only if at least one configured appender writes to a file; without
                // one, the default rolling appenders are added below.
                bool bLoggingSetAtLeastOnce = false;

                // Non-file appenders are left untouched and do not count as a file log.
                foreach (IAppender Appender in iLoggerRepository.GetAppenders())
                {
                    if (Appender is FileAppender)
                    {
                        FileAppender fileAppender = (FileAppender)Appender;
                        // log4net has already made the configured file name absolute against the
                        // base directory, so that prefix is stripped to get the name the config
                        // file gave.
                        string strLogFileName_config = fileAppender.File;
                        // Only a path under the base directory is shortened; an absolute path
                        // elsewhere stays rooted and is kept as it is.
                        if (strLogFileName_config.Contains(strBaseDir))
                        {
                            // Example: base "C:\App\" and file "C:\App\my.log" leave "my.log",
                            // which is then placed under LogFilesPath.
                            strLogFileName_config = fileAppender.File.Substring(strBaseDir.Length);
                        }
                        // An empty result means the config gave no file name, or pointed at the
                        // base directory itself, so a name is built from the process or given
                        // name.
                        if (string.IsNullOrEmpty(strLogFileName_config))
                        {
                            // Error-threshold appenders get an ".Error" suffix so they do not
                            // share one file with the full log.
                            string level = "";
                            if (fileAppender.Threshold == Level.Error)
                            {
                                level = ".Error";
                            }

                            // Example: base name "Controller" with an Error threshold gives
                            // "<LogFilesPath>Controller.Error.txt".
                            fileAppender.File = string.Format("{0}{1}{2}.txt", LogFilesPath, strLogFileBase, level);
                        }
                        else if (!Path.IsPathRooted(strLogFileName_config))
                        {
                            // A relative name is placed under LogFilesPath instead of the program
                            // folder.
                            fileAppender.File = LogFilesPath + strLogFileName_config;
                        }

                        // The directory must exist before the appender reopens its file, or
                        // opening the log file fails.
                        PathHelper.StandardizeAndCreate(Path.GetDirectoryName(fileAppender.File));
                        // File settings only take effect after ActivateOptions, which closes the
                        // old file and opens the new one.
                        fileAppender.ActivateOptions();
                        bLoggingSetAtLeastOnce = true;
                    }
                }

                // At least one file log is now set up, so no default appenders are added and
                // nothing is logged twice.
                if (bLoggingSetAtLeastOnce)
                {
                    return;
                }
            }

            //create a pattern
            PatternLayout patternLayout = new PatternLayout();
            // Each line holds the level padded to 5 characters, a timestamp, the logger name's
            // last segment, the method, and the message.
            patternLayout.ConversionPattern = "%-5p [%d] %c{1}.%M - %m%n";
            patternLayout.ActivateOptions();

            // This is the default log used when no file appender came from the configuration; it
            // records everything from Debug upward.
            RollingFileAppender roller = new RollingFileAppender();
            roller.Name = "FileAppender";
            roller.Threshold = Level.Debug;
            roller.AppendToFile = true;
            roller.File = string.Format("{0}{1}.txt", LogFilesPath, strLogFileBase);
            roller.Layout = patternLayout;
            // Each file rolls over at 10 MB and 10 backups are kept, so one log uses at most about
            // 110 MB on disk.
            roller.MaxSizeRollBackups = 10;
            roller.MaximumFileSize = "10MB";

            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            // MinimalLock opens the file only for each write, so several processes can write the
            // same log file, at some cost in speed.
            roller.LockingModel = new FileAppender.MinimalLock();
            roller.ActivateOptions();

            // A second appender copies only Error and Fatal entries into a separate ".Error.txt"
            // file so failures are quick to find.
            RollingFileAppender errorRoller = new RollingFileAppender();
            errorRoller.Name = "FileError";
            errorRoller.Threshold = Level.Error;
            errorRoller.AppendToFile = true;
            errorRoller.File = string.Format("{0}{1}.Error.txt", LogFilesPath, strLogFileBase);
            errorRoller.Layout = patternLayout;
            errorRoller.MaxSizeRollBackups = 10;
            errorRoller.MaximumFileSize = "10MB";

            errorRoller.RollingStyle = RollingFileAppender.RollingMode.Size;
            errorRoller.LockingModel = new FileAppender.MinimalLock();
            errorRoller.ActivateOptions();

            // Both appenders are put on the root logger, so every logger in the process writes to
            // them.
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.Root.AddAppender(roller);
            hierarchy.Root.AddAppender(errorRoller);
            // Setting Configured marks the repository as set up in code, so log4net does not
            // report that it has no configuration.
            hierarchy.Configured = true;
        }

        /// <summary>
        /// stupid way to define the project path in one spot only
        /// </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetProjectsPath(string strProjectName)
        {
            // An empty project name logs an error and returns the Projects folder itself rather
            // than failing.
            if (string.IsNullOrEmpty(strProjectName))
            {
                Log.Error("strProjectName is not set");
                return PathHelper.StandardizeAndCreate(RootPath + FolderProjects);
            }

            // The project folder is created if needed, so asking for a project path also creates
            // that project's directory.
            return PathHelper.StandardizeAndCreate(RootPath + FolderProjects + strProjectName);
        }

        /// <summary>
        /// Inits the specified PROJECT NAME.
        /// </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <param name="strLogFileName">The log file name.</param>
        internal static void Init(string strProjectName, string strLogFileName)
        {
            // The registry value is checked the way RootPath checks it, because that getter falls
            // back to the default folder and creates it, so the folder itself always exists.
            bool bValidRootPath = DirectoryBasic.IsDirectoryOnLocalDrive(RegistryBasic.DataRootPath, true);

            // The project name must be set before InitLogging, because LogFilesPath resolves to
            // that project's LogFiles folder.
            ms_strProjectName = strProjectName;
            // check whether project is existing or not (a new one)
            if (!string.IsNullOrEmpty(ms_strProjectName) && !Directory.Exists(LogFilesPath))
            {
                // This replacement name makes the log paths point at a folder of that name under
                // Projects.
                ms_strProjectName = "InvalidProjectName";
            }

            // Logging is set up only after the project name is final, so log files go to the
            // project chosen above.
            InitLogging(strLogFileName);

            // This error is logged only now because the logger has no appenders before
            // InitLogging.
            if (!bValidRootPath)
            {
                Log.ErrorFormat("Invalid {0} in registry, using default path: {1}", RegistryBasic.DataRootPath, RootPath);
            }
        }

        #region core paths

        /// <summary>returns the current project name.</summary>
        public static string ProjectName
        {
            get
            {
                return ms_strProjectName;
            }
        }

        /// <summary>returns the current binary path.</summary>
        public static string CurrentBinaryPath
        {
            get
            {
                // This is the folder holding the assembly that contains this class, which can
                // differ from the entry executable's folder.
                string strExecutingPath = Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);
                return PathHelper.StandardizeAndCreate(strExecutingPath);
            }
        }

        /// <summary>
        /// ObtaVia root path
        /// </summary>
        public static string RootPath
        {
            get
            {
                // The root is worked out once and cached; later calls return the stored value
                // without reading the registry again.
                if (string.IsNullOrEmpty(_rootPath))
                {
                    bool bInvalidRoot = false;
                    string strRootPath = RegistryBasic.DataRootPath;
                    // An empty registry value, or a folder that is not on a local drive, falls
                    // back to the fixed default folder.
                    if (string.IsNullOrEmpty(strRootPath) ||
                        !DirectoryBasic.IsDirectoryOnLocalDrive(strRootPath, true))
                    {
                        strRootPath = @"C:\Alrinor Geosystems\ObtaVia\";
                        bInvalidRoot = true;
                    }
                    // Every failure to create the folder is only logged, so _rootPath can stay
                    // empty and the next read tries again.
                    try
                    {
                        _rootPath = PathHelper.StandardizeAndCreate(strRootPath);
                    }
                    catch (DirectoryNotFoundException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' probably an unmapped drive.", exc);
                        Log.Error(exc);
                    }
                    catch (UnauthorizedAccessException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' not accessible. Not enough rights.", exc);
                    }
                    catch (PathTooLongException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' is too long.", exc);
                    }
                    catch (NotSupportedException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' contains invalid characters.", exc);
                    }
                    catch (ArgumentException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' is badly formatted. Starts with a colon for example.", exc);
                    }
                    catch (IOException exc)
                    {
                        Log.Error("Rootpath '" + strRootPath + "' is a file and not a folder.", exc);
                        Log.Error(exc);
                    }
                    // Only the registry fallback is written back here; a registry path that fails
                    // with an exception above is left unchanged.
                    if (bInvalidRoot)
                    {
                        // specified root path did not work --> use default path
                        _rootPath = PathHelper.StandardizeAndCreate(@"C:\Alrinor Geosystems\ObtaVia\");
                        // The default root is written back to the registry, so later runs read a
                        // valid value.
                        RegistryBasic.DataRootPath = _rootPath;
                        Log.Error("Root path set back to default: '" + _rootPath + "'!");
                    }
                }
                return _rootPath;
            }
        }

        /// <summary>for Unit tests only ! </summary>
        /// <param name="strRootPath">The root path.</param>
        public static void SetRootPathForTest(string strRootPath)
        {
            // The folder is created, but the unformatted string is stored, so the test path should
            // already end with a separator.
            PathHelper.StandardizeAndCreate(strRootPath);
            // A non-empty value stops RootPath from ever reading the registry again.
            _rootPath = strRootPath;
        }

        /// <summary>used by the controller, SMQquery and MobileClient </summary>
        /// <returns> filepath for config file</returns>
        public static string GlobalConfigFile
        {
            get
            {
                return RootPath + ObtaViaConfig;
            }
        }

        /// <summary>
        /// returns the sub dirs NOT used for project
        /// </summary>
        /// <returns></returns>
        public static List<string> GetRootSubDirs()
        {
            // These folders sit directly under the root and are not part of a project's own
            // folders.
            return new List<string> {FolderDump, FolderLogFiles, FolderLandXml, FolderObtaViaWebPush};
        }

        /// <summary>
        /// returns the sub dirs used for project
        /// </summary>
        /// <returns></returns>
        public static List<string> GetProjectSubDirs()
        {
            // This is the set of folders a project directory is expected to contain.
            return new List<string>
            {
                FolderConfiguration,
                FolderGraphics,
                FolderComBoxSms,
                FolderDump,
                FolderQueryAndPushExport,
                FolderQueryAndPushSql,
                FolderImportExport,
                FolderLandXml,
                FolderLogFiles,
                FolderMail,
                FolderPostProcessing,
                FolderTargetCapture,
                FolderTemp,
                FolderWebCam,
                FolderScanData,
                FolderIntergraph,
                FolderBackup
            };
        }

        /// <summary>
        /// used by the controller, ObtaVia.exe and monitor
        /// </summary>
        /// <returns>path to dump files.</returns>
        public static string DumpPath
        {
            get
            {
                // With a project set this resolves under the project folder, otherwise under the
                // root; the same holds for the paths below that use RootOrProjectsPath.
                return PathHelper.StandardizeAndCreate(RootOrProjectsPath + FolderDump);
            }
        }

        /// <summary>
        /// used by the controller, ObtaVia.exe and monitor
        /// </summary>
        /// <returns>path to logfiles.</returns>
        public static string LogFilesPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(RootOrProjectsPath + FolderLogFiles);
            }
        }

        /// <summary>used by the controller </summary>
        /// <returns>path to temp.</returns>
        public static string TempPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(RootOrProjectsPath + FolderTemp);
            }
        }


        /// <summary>used by backup service </summary>
        /// <returns>path to backups.</returns>
        public static string BackupPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(RootOrProjectsPath + FolderBackup);
            }
        }

        /// <summary>used by crons </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns>path to backups for a given project name.</returns>
        public static string GetBackupPath(string strProjectName)
        {
            // An empty project name gives the Backup folder right under Projects, because
            // GetProjectsPath falls back to the Projects folder.
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderBackup);
        }

        /// <summary>
        /// used by the controller, ObtaVia.exe and monitor
        /// </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetAutoExportPathByProject(string strProjectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderImportExport);
        }

        /// <summary>used by the controller, ObtaVia.exe and monitor </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetWebCamPathByProject(string strProjectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderWebCam);
        }

        /// <summary>used by the controller, ObtaVia.exe and monitor </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetScanDataPathByProject(string strProjectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderScanData);
        }

        /// <summary>used by the controller, ObtaVia.exe and monitor </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <remarks>scan files are stored in scandata/scanid/year/month/scan_file.xyz</remarks>
        /// <returns>scan file path</returns>
        public static string GetScanFilePathByProject(string strProjectName, string scanFileName, int scanId, DateTime epoch)
        {
            return GetScanFilePath(GetScanDataPathByProject(strProjectName), scanFileName, scanId, epoch);
        }

        /// <summary> used in the monitor </summary>
        /// <param name="strScanDataPath">Path of the scan data files.</param>
        /// <param name="scanFileName">Name of the scan file.</param>
        /// <param name="scanId">The id of the scan.</param>
        /// <param name="epoch">The epoch of the scan.</param>
        /// <returns>scan file path</returns>
        public static string GetScanFilePath(string strScanDataPath, string scanFileName, int scanId, DateTime epoch)
        {
            // Example: scan id 7 with epoch March 2021 gives "<scan data>7\2021\03\"; the month
            // always has two digits so folders sort in order.
            string directoryPaths = PathHelper.StandardizeAndCreate(
                string.Format("{0}{1}\\{2}\\{3:00}", strScanDataPath, scanId, epoch.Year, epoch.Month));
            // The file name is appended as given; the directory path is assumed to end with a
            // separator.
            return directoryPaths + scanFileName;
        }


        /// <summary>used by the controller, ObtaVia.exe and monitor </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetLogfilesPathByProject(string strProjectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderLogFiles);
        }

        /// <summary>
        /// used by the controller, ObtaVia.exe and monitor
        /// </summary>
        /// <returns></returns>
        public static string ProjectsPath
        {
            get
            {
                // With no project set this logs an error and returns the Projects folder.
                return GetProjectsPath(ms_strProjectName);
            }
        }

        /// <summary>
        /// used by ObtaVia.exe
        /// </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <returns></returns>
        public static string GetObtaViaWebPushPathByProject(string strProjectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(strProjectName) + FolderObtaViaWebPush);
        }
        /// <summary>
        /// returns the current_project_path or returns the root.
        /// </summary>
        /// <remarks>used inside of class GlobalFilesAndPaths or when running from unittest. e.g.
        /// GlobalFilesAndPaths.SetRootPathForTest(TestFolderPath) creates first the subdirectories
        /// ProjectsPath relies on the populated subdirectories</remarks>
        internal static string RootOrProjectsPath
        {
            get
            {
                // This getter is used by LogFilesPath while logging is set up, so it must not log.
                if (string.IsNullOrEmpty(ms_strProjectName))
                {
                    // usind root dir. path. Do not log here or we create an endless loop!
                    return PathHelper.StandardizeAndCreate(RootPath);
                }
                return PathHelper.StandardizeAndCreate(RootPath + FolderProjects + ms_strProjectName);
            }
        }

        /// <summary>used by coordsys manager </summary>
        public static string LandXmlPath
        {
            get
            {
                // This builds on ProjectsPath, so with no project set it points at
                // Projects\LandXml and also logs an error.
                return PathHelper.StandardizeAndCreate(ProjectsPath + FolderLandXml);
            }
        }

        /// <summary>used by Loadprojects </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns></returns>
        public static string LandXmlPathByProject(string projectName)
        {
            return PathHelper.StandardizeAndCreate(GetProjectsPath(projectName) + FolderLandXml);
        }

        /// <summary>used by Intergraph TsmArchiveData in Interfaces/Tsm </summary>
        /// <param name="projectName">Name of the project (can be null)</param>
        /// <returns></returns>
        public static string IntergraphPath(string projectName)
        {
            // A null or empty name uses the Intergraph folder right under the root instead of
            // under Projects.
            return PathHelper.StandardizeAndCreate((string.IsNullOrEmpty(projectName) ? RootPath : GetProjectsPath(projectName)) + FolderIntergraph);
        }

        #endregion

        #region paths and dlls for tests

        /// <summary>used by TestRunner </summary>
        public static string TestResultsPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(RootPath + FolderTestResults);
            }
        }

        /// <summary>used by PluginRequestmixerTest.cs </summary>
        /// <returns></returns>
        public static string TemplatePath
        {
            get
            {
                System.IO.DirectoryInfo dir = new DirectoryInfo(CurrentBinaryPath);
                // Template lives next to the binary folder, one level above it.
                return PathHelper.StandardizeAndCreate(dir.Parent.FullName + "\\" + FolderTemplate);
            }
        }

        /// <summary>used by controller </summary>
        public static string DatabasePath
        {
            get
            {
                if (string.IsNullOrEmpty(_databasePath))
                {
                    string strDatabaseSubFolder = "MSSQLSERVER"; // default instance
                    string strDatabaseServer = RegistryBasic.DatabaseServer;
                    // A server written as "host\instance" gets a folder named after the instance;
                    // a name without a backslash keeps the "MSSQLSERVER" folder.
                    int nInstanceNamePos = strDatabaseServer.LastIndexOf('\\');
                    if (nInstanceNamePos > 0)
                    {
                        // Example: "SRV\OBTAVIA" gives the folder Databases\OBTAVIA.
                        strDatabaseSubFolder = strDatabaseServer.Substring(nInstanceNamePos + 1);
                    }

                    // The result is cached, so a change to the registry server value is seen only
                    // after a restart.
                    _databasePath = PathHelper.StandardizeAndCreate(RootPath + FolderDatabase + strDatabaseSubFolder);
                }
                return _databasePath;
            }
        }

        /// <summary>used by controller </summary>
        public static string DatabaseLogPath
        {
            get
            {
                if (string.IsNullOrEmpty(_databaseLogPath))
                {
                    string strDatabaseSubFolder = "MSSQLSERVER"; // default instance
                    string strDatabaseServer = RegistryBasic.DatabaseServer;
                    int nInstanceNamePos = strDatabaseServer.LastIndexOf('\\');
                    if (nInstanceNamePos > 0)
                    {
                        strDatabaseSubFolder = strDatabaseServer.Substring(nInstanceNamePos + 1);
                    }

                    // This builds the same folder as DatabasePath, so data and log files end up in
                    // one directory.
                    _databaseLogPath = PathHelper.StandardizeAndCreate(RootPath + FolderDatabase + strDatabaseSubFolder);
                }
                return _databaseLogPath;
            }
        }

        /// <summary>
        /// TestData path: ~ObtaVia\DotNet\Test\TestData\
        /// </summary>
        public static string TestDataPath
        {
            get
            {
                // The assembly folder is tried first, then the AppDomain base directory, because
                // test runners can load assemblies from elsewhere.
                string[] basePaths = {CurrentBinaryPath, AppDomain.CurrentDomain.BaseDirectory};

                foreach (string path1 in basePaths)
                {
                    string path = path1;
                    // An empty base path ends the whole search at once, without trying the second
                    // path.
                    if (path.Length == 0)
                    {
                        return "";
                    }

                    int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
                    // The search climbs one parent folder at a time and stops before the drive
                    // root, so "C:\DotNet\..." is never checked.
                    while (pos > 0)
                    {
                        path = path.Substring(0, pos);
                        string testDataPath = path + "\\DotNet\\Test\\TestData\\";
                        if (Directory.Exists(testDataPath))
                        {
                            return testDataPath;
                        }
                        // This steps up to the next separator to the left; when none is left, pos
                        // is -1 or 0 and the loop ends.
                        pos = path.LastIndexOf(Path.DirectorySeparatorChar, pos - 1);
                    }
                }
                return "";
            }
        }

        #endregion

        #region extenstions

        /// <summary>
        /// path to monitor ui exe 
        /// </summary>
        public static string MonitorExePath
        {
            get
            {
                return CurrentBinaryPath + MonitorExe;
            }
        }

        /// <summary>
        /// path to analyzer ui exe 
        /// </summary>
        public static string AnalyzerExePath
        {
            get
            {
                return CurrentBinaryPath + AnalyzerExe;
            }
        }

        /// <summary>
        /// path to project manager ui exe 
        /// </summary>
        public static string ProjectManagerExePath
        {
            get
            {
                return CurrentBinaryPath + ProjectManagerExe;
            }
        }

        #endregion

        #region web paths
        /// <summary>
        /// used by the various webservices
        /// </summary>
        /// <returns>path to website wwwroot\ObtaViaNow within ObtaVia.Root</returns>
        public static string WebRootPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(RootPath + FolderWebRoot);
            }
        }

        /// <summary>for web
        /// </summary>
        /// <param name="physicalPath">a path starting with WebRootPath</param>
        /// <returns>~/Data/path or the parameter, if physicalPath is a virtualpath already</returns>
        public static string GetVirtualPath(string physicalPath)
        {
            if (!Path.IsPathRooted(physicalPath))
            {
                return physicalPath;
            }
            // Replace is case-sensitive, so the physical path must start with WebRootPath written
            // exactly the same way.
            return physicalPath.Replace(WebRootPath, "~/").Replace('\\', '/');
        }

        ///<summary>
        /// for web
        ///</summary> 
        public static string WebDataPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebRootPath + @"Data\");
            }
        }

        /// <summary>
        /// used in webservices
        /// </summary>
        public static string ScheduledReportsPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebDataPath + "ScheduledReports" + @"\");
            }
        }

        /// <summary>
        /// used in webservices
        /// </summary>
        public static string PdfDocumentsPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebDataPath + "PdfDocuments" + @"\");
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string EditorStuffPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebDataPath + "EditorStuff" + @"\");
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string VirtualEditorStuffPath
        {
            get
            {
                return GetVirtualPath(EditorStuffPath);
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string TempImagesPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebDataPath + "TempImages" + @"\");
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string VirtualTempImagesPath
        {
            get
            {
                return GetVirtualPath(TempImagesPath);
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string MultilingualXmlPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebRootPath + "MultilingualXML" + @"\");
            }
        }

        /// <summary>
        /// for web
        /// </summary> 
        public static string GraphTypeDefinitionsPath
        {
            get
            {
                return PathHelper.StandardizeAndCreate(WebRootPath + "GraphTypeDefinitions" + @"\");
            }
        }

        #endregion

        #region plugin paths
        /// <summary>
        /// used by monitor
        /// </summary>
        /// <param name="strPluginName">Name of the plugin.</param>
        /// <returns></returns>
        public static string GetPluginRequestLogPath(string strPluginName)
        {
            // The plugin name becomes a folder inside the current log folder.
            return PathHelper.StandardizeAndCreate(LogFilesPath + strPluginName);
        }
        #endregion

        #region project variables
        /// <summary>
        /// project name
        /// </summary>
        private static string ms_strProjectName         = "";
        #endregion

        #region core variables
        /// <summary>
        /// root path
        /// </summary>
        private static string _rootPath    = "";
        /// <summary>
        /// database path
        /// </summary>
        private static string _databasePath    = "";
        /// <summary>
        /// database log path
        /// </summary>
        private static string _databaseLogPath    = "";
        #endregion
    }
}
