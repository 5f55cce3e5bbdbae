using System;
using System.IO;
using Alrinor.Common.IO;
using Alrinor.ObtaVia.Core;

namespace dorlavex_cleanup
{
    /// <summary>
    /// Removes the licensing components: the Dorlavex service, its running processes and its data folder.
    /// </summary>
    public class LicensingCleanup
    {
        /// <summary>
        /// Name of the licensing service, its processes and its data folder.
        /// </summary>
        public const string ComponentName = "Dorlavex";

        private const int TimeoutMilliseconds = 5000;

        private readonly IUpdateStatus m_updateStatus;

        /// <summary>
        /// Creates the clean-up, which reports each step through the given call back.
        /// </summary>
        public LicensingCleanup(IUpdateStatus updateStatus)
        {
            m_updateStatus = updateStatus;
        }

        /// <summary>
        /// Data folder of the licensing components in the common application data folder.
        /// </summary>
        public static string DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ComponentName); }
        }

        /// <summary>
        /// Runs all clean-up steps.
        /// </summary>
        public void Run()
        {
            m_updateStatus.UpdateStatus(string.Format("Removing service '{0}'...", ComponentName));
            if (Service.Exist(ComponentName))
            {
                Service.Stop(ComponentName, TimeoutMilliseconds);
                Service.Uninstall(ComponentName, TimeoutMilliseconds);
                m_updateStatus.UpdateStatus(string.Format("Service '{0}' stopped and removed.", ComponentName));
            }
            else
            {
                m_updateStatus.UpdateStatus(string.Format("Service '{0}' not found.", ComponentName));
            }

            m_updateStatus.UpdateStatus(string.Format("Ending running '{0}' processes...", ComponentName));
            Processes.KillProcess(ComponentName, TimeoutMilliseconds);

            string folder = DataFolder;
            m_updateStatus.UpdateStatus(string.Format("Deleting folder '{0}'...", folder));
            if (!Directory.Exists(folder))
            {
                m_updateStatus.UpdateStatus(string.Format("Folder '{0}' not found.", folder));
            }
            else if (DirectoryCleanUp.CleanUpDirectory(folder, DateTime.Now.AddDays(1), true, null))
            {
                m_updateStatus.UpdateStatus(string.Format("Folder '{0}' deleted.", folder));
            }
            else
            {
                m_updateStatus.UpdateStatus(string.Format("Folder '{0}' could not be deleted.", folder));
            }
        }
    }
}
