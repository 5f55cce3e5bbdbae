using Microsoft.Win32;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Access to the settings of the installation in the registry (HKLM\SOFTWARE\Alrinor\ObtaVia).
    /// </summary>
    public static class RegistryBasic
    {
        /// <summary>key of the installation</summary>
        public const string SubKeyObtaVia = @"SOFTWARE\Alrinor\ObtaVia";

        /// <summary>key of the monitor settings</summary>
        public const string SubKeyMonitor = SubKeyObtaVia + @"\Monitor";

        /// <summary>
        /// Root folder of the data (projects, log files, databases).
        /// </summary>
        public static string DataRootPath
        {
            get { return GetString(RegistryHive.LocalMachine, SubKeyObtaVia, "DataRootPath", "", false); }
            set
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SubKeyObtaVia))
                {
                    key.SetValue("DataRootPath", value);
                }
            }
        }

        /// <summary>
        /// Name of the server holding the ObtaVia database ("host" or "host\instance").
        /// </summary>
        public static string DatabaseServer
        {
            get { return GetString(RegistryHive.LocalMachine, SubKeyObtaVia, "DatabaseServer", "", false); }
        }

        /// <summary>
        /// Name of the server holding the web database.
        /// </summary>
        public static string WebDatabaseServer
        {
            get { return GetString(RegistryHive.LocalMachine, SubKeyObtaVia, "WebDatabaseServer", "", false); }
        }

        /// <summary>
        /// Reads a string value.
        /// </summary>
        /// <param name="hive">registry hive</param>
        /// <param name="subKey">key below the hive</param>
        /// <param name="valueName">name of the value</param>
        /// <param name="defaultValue">returned if the key or value is missing</param>
        /// <param name="bUse64BitView">true to read the 64-bit view of the registry</param>
        /// <returns>the value or the default</returns>
        public static string GetString(RegistryHive hive, string subKey, string valueName, string defaultValue, bool bUse64BitView)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, bUse64BitView ? RegistryView.Registry64 : RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(subKey))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? defaultValue : value.ToString();
            }
        }
    }
}
