using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Alrinor.Common.IO;

// ReSharper disable once CheckNamespace
namespace Alrinor.ObtaVia.Core
{
    public class InitCore
    {
        public static void Init(string strProjectName, string strLogFile)
        {
            GlobalFilesAndPaths.Init(strProjectName, strLogFile);

            DumpHelper.InitDumpSupport(GlobalFilesAndPaths.DumpPath, "");

            // Set culture info from the /ci: argument
            SetCultureInfo();
        }

        public static void InitForCom(string strProjectName, string strLogFileName)
        {
            GlobalFilesAndPaths.Init(strProjectName, strLogFileName);

        }

        static void SetCultureInfo()
        {
            string[] strArgList = System.Environment.GetCommandLineArgs();

            foreach (string strArg in strArgList)
            {
                if (strArg.StartsWith("/ci:", System.StringComparison.OrdinalIgnoreCase))
                {
                    string strCultureInfo = strArg.Substring(strArg.IndexOf("/ci:", System.StringComparison.OrdinalIgnoreCase) + "/ci:".Length);
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(strCultureInfo);
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(strCultureInfo);
                    }
                    catch (CultureNotFoundException)
                    {
                        // Ignore this error
                    }
                }
            }
        }

        public static string GetCultureInfo()
        {
            string val = RegistryBasic.GetString(RegistryHive.LocalMachine,   RegistryBasic.SubKeyMonitor, "Language", "English", false);
            if (string.Compare(val, "German", System.StringComparison.Ordinal)==0 )
            {
                return "de";
            }
            if (string.Compare(val, "French", System.StringComparison.Ordinal)==0)
            {
                return "fr";
            }
            if (string.Compare(val, "Russian", System.StringComparison.Ordinal)==0)
            {
                return "ru";
            }
            if (string.Compare(val, "Japanese", System.StringComparison.Ordinal)==0)
            {
                return "ja";
            }
            if (string.Compare(val, "Korean", System.StringComparison.Ordinal)== 0)
            {
                return "ko";
            }
            return "en";
        }
    }
}
