/*
 * Checks the core's start-up, path layout, settings file, registry-backed database settings and
 * command-line helpers against one temporary data root. TestRoot sets that root through
 * GlobalFilesAndPaths once per process. Each test touches TestRoot.Path first, so the root is set
 * before any path is derived. Paths are compared using the platform's directory separator, and the
 * registry value written for a test is deleted in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alrinor.ObtaVia.Core;
using log4net;
using Microsoft.Win32;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>The data root all core tests share, set once per process.</summary>
    public static class TestRoot
    {
        /// <summary>
        /// The static initializer runs Create once, on first use of Path, so all tests share one
        /// root.
        /// </summary>
        public static readonly string Path = Create();

        private static string Create()
        {
            string root = TempFolder.Create();
            GlobalFilesAndPaths.SetRootPathForTest(root);
            return root;
        }
    }

    public class StartupTests
    {
        [Fact]
        public void InitWritesLogFileUnderProjectLogFiles()
        {
            string root = TestRoot.Path;
            // Init sets the project name and the log file. The log lands under Projects, then the
            // project, then LogFiles, and the second argument becomes the file name.
            InitCore.Init("Demo", "CoreTest");
            LogManager.GetLogger(typeof(StartupTests)).Info("started for test");

            string logFile = root + "Projects/Demo/LogFiles/CoreTest.txt";
            Assert.Equal("Demo", GlobalFilesAndPaths.ProjectName);
            Assert.Equal(Path.GetFullPath(logFile), Path.GetFullPath(GlobalFilesAndPaths.LogFilesPath + "CoreTest.txt"));
            // Reading the file right after logging expects the line to be written already.
            Assert.Contains("started for test", File.ReadAllText(logFile));
            Assert.True(Directory.Exists(GlobalFilesAndPaths.DumpPath));
        }

        [Fact]
        public void PathsOfProjectScanFilesAndDatabase()
        {
            string root = TestRoot.Path;
            char sep = Path.DirectorySeparatorChar;
            Assert.Equal(root + "Projects" + sep + "P1" + sep, GlobalFilesAndPaths.GetProjectsPath("P1"));
            // An empty project name gives the Projects folder itself.
            Assert.Equal(root + "Projects" + sep, GlobalFilesAndPaths.GetProjectsPath(""));
            Assert.Equal(root + "Projects" + sep + "P1" + sep + "ImportExport" + sep, GlobalFilesAndPaths.GetAutoExportPathByProject("P1"));
            // The path nests ScanData, the number 7, the year and a two-digit month. The call also
            // creates that folder, as the next assertion checks.
            string scanFile = GlobalFilesAndPaths.GetScanFilePathByProject("P1", "s.xyz", 7, new DateTime(2021, 3, 5));
            Assert.Equal(root + "Projects" + sep + "P1" + sep + "ScanData" + sep + "7" + sep + "2021" + sep + "03" + sep + "s.xyz", scanFile);
            Assert.True(Directory.Exists(Path.GetDirectoryName(scanFile)));
            Assert.Equal(root + "ObtaVia.config", GlobalFilesAndPaths.GlobalConfigFile);

            // The database server name is read from this registry key, so the value is set here
            // and removed in finally.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryBasic.SubKeyObtaVia))
            {
                key.SetValue("DatabaseServer", @"SRV\OBTAVIA");
                try
                {
                    Assert.Equal(@"SRV\OBTAVIA", GlobalSettings.ObtaViaDbServer);
                    // The database folder is named after the part of the server name that follows
                    // the backslash.
                    Assert.Equal(root + "Databases" + sep + "OBTAVIA" + sep, GlobalFilesAndPaths.DatabasePath);
                    Assert.Equal(GlobalFilesAndPaths.DatabasePath, GlobalFilesAndPaths.DatabaseLogPath);
                    Assert.Equal(@"Server=SRV\OBTAVIA;Database=ObtaViaNow;User Id=obtavia_admin2;Password=<db-password>",
                        GlobalSettings.ObtaViaDbConnectionString(GlobalSettings.ObtaViaWebDb));
                }
                finally
                {
                    key.DeleteValue("DatabaseServer");
                }
            }
            // Once the value is removed the server reads as empty, and the connection string below
            // carries an empty Server.
            Assert.Equal("", RegistryBasic.DatabaseServer);
            Assert.Equal("Server=;Database=x;User Id=obtavia_admin2;Password=<db-password>", GlobalSettings.WebDbConnectionString("x"));
            // A missing value returns the default passed in.
            Assert.Equal("English", RegistryBasic.GetString(RegistryHive.LocalMachine, RegistryBasic.SubKeyMonitor, "Language", "English", false));
            Assert.Equal("en", InitCore.GetCultureInfo());
        }

        [Fact]
        public void SettingsFileKeepsValuesAndDefaults()
        {
            Assert.NotNull(TestRoot.Path);
            // Deleting the settings file checks that reading a setting recreates it, with the
            // default value written in.
            File.Delete(GlobalSettings.ConfigFile);

            Assert.Equal("dd.MM.yyyy HH:mm:ss", GlobalSettings.DateTimeFormat);
            Assert.Contains("DateTimeFormat", File.ReadAllText(GlobalSettings.ConfigFile));

            GlobalSettings.SetValue("Key1", "v1");
            Assert.Equal("v1", GlobalSettings.GetValue("Key1", "default"));
            GlobalSettings.DeleteKey("Key1");
            Assert.Null(GlobalSettings.GetValue("Key1", null));
            Assert.Equal("d", GlobalSettings.GetValue("Key1", "d"));

            Assert.Equal(0, GlobalSettings.MailServerPort);
            GlobalSettings.MailServerPort = 2525;
            // A negative port is ignored and 2525 stays; a non-numeric stored value then reads as
            // 0.
            GlobalSettings.MailServerPort = -1;
            Assert.Equal(2525, GlobalSettings.MailServerPort);
            GlobalSettings.SetValue("MailServerPort", "abc");
            Assert.Equal(0, GlobalSettings.MailServerPort);

            GlobalSettings.MailEnableSsl = false;
            Assert.False(GlobalSettings.MailEnableSsl);
            Assert.False(GlobalSettings.IsCloudDeployment);
            GlobalSettings.SetValue("CleanupFiles_MaxAgeInHours", "x");
            // A non-numeric age falls back to 24.
            Assert.Equal(24, GlobalSettings.CleanupFilesMaxAgeInHours);

            GlobalSettings.CreateDefaults();
            Assert.True(GlobalSettings.ReportsEnabled);
            Assert.Equal("Alrinor ObtaVia Now!", GlobalSettings.MailDisplayName);
        }
    }

    public class CommandLineTests
    {
        [Fact]
        public void ParseArgumentsStripsOrKeepsQuotes()
        {
            // With false the quotes around a quoted argument are removed, and with true they stay.
            // An empty line yields no arguments.
            Assert.Equal(new[] { "/Project:A" }, CommandLineArgsBasic.ParseArguments("/Project:A", false));
            Assert.Equal(new[] { "a b" }, CommandLineArgsBasic.ParseArguments("\"a b\"", false));
            Assert.Equal(new[] { "\"a b\"" }, CommandLineArgsBasic.ParseArguments("\"a b\"", true));
            Assert.Empty(CommandLineArgsBasic.ParseArguments("", false));
        }

        [Fact]
        public void AddParametersToCommandLineWritesKnownKeys()
        {
            var parameters = new Dictionary<CommandLineArgsBasic.ParameterKey, string>
            {
                { CommandLineArgsBasic.ParameterKey.pkProjectName, "My Project" },
                { CommandLineArgsBasic.ParameterKey.pkCulture, "de" },
                { CommandLineArgsBasic.ParameterKey.pkReadOnly, "On" },
                { CommandLineArgsBasic.ParameterKey.pkExportAllowed, "True" }
            };
            string commandLine = "monitor.exe";
            CommandLineArgsBasic.AddParametersToCommandLine(parameters, ref commandLine);
            // A value containing a space is quoted together with its key, the culture is written
            // as /ci:, and pkExportAllowed adds nothing to the line.
            Assert.Equal("monitor.exe \"/Project:My Project\" /ci:de /ReadOnly:On", commandLine);
        }
    }
}
