using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using Alrinor.ObtaVia.Core.Data.Project;

namespace Alrinor.ObtaVia.Core
{
    ///<summary>
    /// This class holds the most common settings of a ObtaVia Now! installation.
    ///</summary>
    public static class GlobalSettings
    {


        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal class Prop
        {
            public Prop(string key, string defaultValue)
            {
                Key = key;
                DefaultValue = defaultValue;
            }

            public string Key { get; set; }
            public string DefaultValue { get; set; }
        }

        private static readonly Prop PropMailServer = new Prop("MailServer", "");
        private static readonly Prop PropMailServerPort = new Prop("MailServerPort", "");
        private static readonly Prop PropMailUser = new Prop("MailUser", "");
        private static readonly Prop PropMailPassword = new Prop("MailPassword", "");
        private static readonly Prop PropMailAddress = new Prop("MailAddress", "");
        private static readonly Prop PropMailDisplayName = new Prop("MailDisplayName", "Alrinor ObtaVia Now!");
        private static readonly Prop PropMailEnableSsl = new Prop("MailEnableSsl", "true");
        private static readonly Prop PropDateTimeFormat = new Prop("DateTimeFormat", "dd.MM.yyyy HH:mm:ss");
        private static readonly Prop PropDeploymentMode = new Prop("DeploymentMode", "OnPremise");
        private static readonly Prop PropCleanupFilesMaxAgeInHours = new Prop("CleanupFiles_MaxAgeInHours", "24");
        private static readonly Prop PropReportsEnabled = new Prop("Reports_Enabled", "true");

        public const string ObtaViaWebDb = "ObtaViaNow";
        public const string UserMgmtDb = "UserMgmtService";
        public const string ProjectsDb = "ObtaVia Projects";
        public const string WebOrdersDb = "ObtaVia_WebOrders";
        public const string AlrinorCloud = "AlrinorCloud";

        private const string TrueToken = "true";
        private const string FalseToken = "false";

        private const string DefaultConfigContent = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<configuration>\r\n<appSettings></appSettings>\r\n</configuration>";
        private const string DbUser = "obtavia_admin2";
        private const string DbPassword = "<db-password>";

        public static string ConfigFile
        {
            get { return GlobalFilesAndPaths.GlobalConfigFile; }
        }

        public static void CreateDefaults()
        {
            var listProps = new List<Prop>
            {
                PropMailServer,
                PropMailServerPort,
                PropMailUser,
                PropMailPassword,
                PropMailAddress,
                PropMailDisplayName,
                PropMailEnableSsl,
                PropDateTimeFormat,
                PropDeploymentMode,
                PropCleanupFilesMaxAgeInHours,
                PropReportsEnabled
            };

            foreach (Prop prop in listProps)
            {
                GetValue(prop.Key, prop.DefaultValue);
            }

            Logger.InfoFormat("Default entries created in '{0}'.", ConfigFile);
        }

#region Database connections

        ///<summary>
        /// Gets the name of the server holding the ObtaVia database.
        ///</summary>
        public static string ObtaViaDbServer
        {
            get { return RegistryBasic.DatabaseServer; }
        }

        /// <summary>
        /// ServerName of WebDb
        /// </summary>
        public static string WebDbServer
        {
            get { return RegistryBasic.WebDatabaseServer; }
        }
#endregion

#region Email

        public static string MailServer
        {
            get { return GetValue(PropMailServer.Key, PropMailServer.DefaultValue); }
            set { SetValue(PropMailServer.Key, value); }
        }

        public static int MailServerPort
        {
            get
            {
                int defaultValue;
                int.TryParse(PropMailServerPort.DefaultValue, out defaultValue);
                string val = GetValue(PropMailServerPort.Key, PropMailServerPort.DefaultValue);
                int propVal;
                return (int.TryParse(val, out propVal) && propVal > 0)
                           ? propVal
                           : defaultValue;
            }
            set
            {
                if (value > 0)
                {
                    SetValue(PropMailServerPort.Key, value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public static string MailAddress
        {
            get { return GetValue(PropMailAddress.Key, PropMailAddress.DefaultValue); }
            set { SetValue(PropMailAddress.Key, value); }
        }

        public static string MailDisplayName
        {
            get { return GetValue(PropMailDisplayName.Key, PropMailDisplayName.DefaultValue); }
            set { SetValue(PropMailDisplayName.Key, value); }
        }

        public static string MailUser
        {
            get { return GetValue(PropMailUser.Key, PropMailUser.DefaultValue); }
            set { SetValue(PropMailUser.Key, value); }
        }

        public static string MailPassword
        {
            get { return GetValue(PropMailPassword.Key, PropMailPassword.DefaultValue); }
            set { SetValue(PropMailPassword.Key, value); }
        }

        public static bool MailEnableSsl
        {
            get { return GetValue(PropMailEnableSsl.Key, PropMailEnableSsl.DefaultValue).ToLower() == TrueToken; }
            set { SetValue(PropMailEnableSsl.Key, value ? TrueToken : FalseToken); }
        }

#endregion

        ///<summary>
        /// Default format for date and time. It can be changed in the config file.
        ///</summary>
        public static string DateTimeFormat
        {
            get { return GetValue(PropDateTimeFormat.Key, PropDateTimeFormat.DefaultValue); }
            set { SetValue(PropDateTimeFormat.Key, value); }
        }

        /// <summary>
        /// Cloud Mode is on, if config parameter ist set to 'AlrinorCloud' 
        /// Default value: [OnPremise]
        /// </summary>
        public static bool IsCloudDeployment
        {
            get { return GetValue(PropDeploymentMode.Key, PropDeploymentMode.DefaultValue) == AlrinorCloud; }
        }

        public static int CleanupFilesMaxAgeInHours
        {
            get
            {
                string value = GetValue(PropCleanupFilesMaxAgeInHours.Key, PropCleanupFilesMaxAgeInHours.DefaultValue);
                int parsedValue;
                if (!int.TryParse(value, out parsedValue))
                {
                    return 24 /* Default (24*60 min) */;
                }
                return parsedValue;
            }
        }

        public static bool ReportsEnabled
        {
            get { return GetValue(PropReportsEnabled.Key, PropReportsEnabled.DefaultValue).ToLower() == TrueToken; }
        }

        ///<summary>
        /// Gets a value from the ObtaVia Now! config file
        ///</summary>
        public static string GetValue(string key, string defaultValue)
        {
            if (!File.Exists(GlobalFilesAndPaths.GlobalConfigFile))
            {
                File.WriteAllText(GlobalFilesAndPaths.GlobalConfigFile, DefaultConfigContent, Encoding.UTF8);
                Log.DebugFormat("Config file '{0}' not found. Create it.", GlobalFilesAndPaths.GlobalConfigFile);
            }

            var configMap = new ExeConfigurationFileMap { ExeConfigFilename = GlobalFilesAndPaths.GlobalConfigFile };
            var config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            if (config.AppSettings.Settings[key] != null)
            {
                return config.AppSettings.Settings[key].Value;
            }

            if (defaultValue != null)
            {
                // If the value doesn't exist in the config file the entry is created with the default value             
                config.AppSettings.Settings.Add(key, defaultValue);
                config.Save(ConfigurationSaveMode.Modified);
                Log.DebugFormat("Key '{0}' not found. Create with default: '{1}'.", key, defaultValue);
            }

            return defaultValue;
        }

        ///<summary>
        /// Sets a key value pair in the ObtaVia Now! config file.
        ///</summary>
        public static void SetValue(string key, string value)
        {
            if (!File.Exists(GlobalFilesAndPaths.GlobalConfigFile))
            {
                File.WriteAllText(GlobalFilesAndPaths.GlobalConfigFile, DefaultConfigContent, Encoding.UTF8);
                Log.DebugFormat("Config file '{0}' not found. Create it.", GlobalFilesAndPaths.GlobalConfigFile);
            }

            var configMap = new ExeConfigurationFileMap { ExeConfigFilename = GlobalFilesAndPaths.GlobalConfigFile };
            var config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings[key].Value = value;
            }
            else
            {
                config.AppSettings.Settings.Add(key, value);
                Log.DebugFormat("Key '{0}' not yet exists. Create with value: '{1}'.", key, value);
            }
            config.Save(ConfigurationSaveMode.Modified);
        }

        public static void DeleteKey(string key)
        {
            var configMap = new ExeConfigurationFileMap { ExeConfigFilename = GlobalFilesAndPaths.GlobalConfigFile };
            var config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings.Remove(key);
                config.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Get Connection string to specified database
        /// </summary>
        /// <param name="database">Name of database e.g.GlobalConfig</param>
        /// <returns>connectionstring</returns>
        public static string ObtaViaDbConnectionString(string database)
        {
            return string.Format(CultureInfo.InvariantCulture, @"Server={0};Database={1};User Id={2};Password={3}", ObtaViaDbServer, database, DbUser, DbPassword);
        }

        /// <summary>
        /// Get Connection string to specified database
        /// </summary>
        /// <param name="database">Name of database e.g.WebServices</param>
        /// <returns>connectionstring</returns>
        public static string WebDbConnectionString(string database)
        {
            return string.Format(CultureInfo.InvariantCulture, @"Server={0};Database={1};User Id={2};Password={3}", WebDbServer, database, DbUser, DbPassword);
        }
    }
}
