#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

#endregion

// ReSharper disable once CheckNamespace
namespace Alrinor.ObtaVia.Core
{
	/// <summary>
	/// Functions for handling processes.
	/// </summary>
	public class Processes
	{
		private static readonly ILog MsLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);


		#region Functions with Processes

		/// <summary>
		/// Kills all processes with a certain name in the local computer.
		/// First tries to give them some time to terminate (close gracefully first)
		/// and kills them after waitTimeoutInMilliSeconds has passed.
		/// </summary>
		public static void KillProcess(string processName, int waitTimeoutInMilliSeconds)
		{
			MsLog.Debug("Trying to kill the processes with this name: '" + processName + "'.");

			var listProcesses = Process.GetProcessesByName(processName);
			MsLog.Debug("Number of processes found: " + listProcesses.Count());

			foreach (var proc in listProcesses)
			{
				try
				{
					MsLog.Debug("Give '" + proc.ProcessName + "' (ID:" +
					            proc.Id.ToString(CultureInfo.InvariantCulture) + ") " +
					            waitTimeoutInMilliSeconds.ToString(CultureInfo.InvariantCulture) +
					            "msec time to terminate...");
					proc.WaitForExit(waitTimeoutInMilliSeconds);


					if (!proc.HasExited)
					{
						MsLog.Debug("Process still running. Try to kill it...");
						proc.Kill();
						MsLog.Debug("ok.");
					}
				}
				catch (Win32Exception ex)
				{
					MsLog.Fatal("Process '" + processName +
					            "' could not be killed. Probaly access denied. Check user rights.");
					MsLog.Fatal(ex);
				}
				catch (NotSupportedException ex)
				{
					MsLog.Fatal("You are trying to kill a process on a remote machine. This is not allowed.");
					MsLog.Fatal(ex);
				}
				catch (InvalidOperationException ex)
				{
					MsLog.Debug("Process '" + processName + "' is already gone.");
					MsLog.Debug("InvalidOperationException: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Test if a process is running.
		/// </summary>
		public static bool IsProcessRunning(string processName, bool useExactName)
		{
			MsLog.Debug("Check if process '" + processName + "' is running...");
			if (useExactName)
			{
				Process[] procList = Process.GetProcessesByName(processName);
				MsLog.Debug("Number of running processes with this name: " + Enumerable.Count(procList));
				return Enumerable.Any(procList);
			}

			return Process.GetProcesses().Any(process => process.ProcessName.ToUpper().Contains(processName.ToUpper()));
		}

		/// <summary>
		/// Gets the list of processes with a specific name.
		/// </summary>
		/// <param name="processName"> Name of the process. </param>
		/// <param name="useExactName"> Use the name to determine the list of process.</param>
		public static List<Process> GetProcessesByName(string processName, bool useExactName)
		{
			if (useExactName)
			{
				return Process.GetProcessesByName(processName).ToList();
			}

			return Process.GetProcesses().Where(process => process.ProcessName.ToUpper().
				Contains(processName.ToUpper())).ToList();
		}

		/// <summary>
		/// Launches an application.
		/// </summary>
		/// <param name="waitForExit">true: wait until the process is finished.</param>
		/// <param name="executable">Executable file. Path or just filename.</param>
		/// <param name="arguments">Arguments of the process.</param>
		/// <param name="hidden">Should the process be hidden.</param>
		public static bool LaunchApp(string executable, string arguments, bool waitForExit, bool hidden)
		{
			try
			{
				if (string.IsNullOrEmpty(executable))
				{
					return false;
				}
				MsLog.InfoFormat("Launch '{0} {1}'...", executable, arguments);
				var psi = new ProcessStartInfo(executable, arguments);

				if (hidden)
				{
					psi.RedirectStandardOutput = true;
					psi.UseShellExecute = false;
					psi.CreateNoWindow = true;
				}

				var p = new Process {StartInfo = psi};
				if (p.Start())
				{
					if (waitForExit)
					{
						string output = hidden ? p.StandardOutput.ReadToEnd() : string.Empty;
						p.WaitForExit();
						MsLog.InfoFormat("Successfully executed '{0} {1}': {2}", executable, arguments, output);
					}
					else
					{
						// The redirected output is read and dropped, so a full pipe cannot block the program.
						if (hidden)
							p.BeginOutputReadLine();
						MsLog.InfoFormat("Successfully launched '{0} {1}'. Not waiting.", executable, arguments);
					}
					return true;
				}
				return false;
			}
			catch (Win32Exception e)
			{
				MsLog.Error(e);
			}
			return false;
		}

		/// <summary>
		/// switch to main window of process with given name
		/// </summary>
		public static bool SwitchToMainWindowOf(string processName)
		{
			var myProcess = Process.GetProcessesByName(processName).
                        FirstOrDefault(p => p.Id != Process.GetCurrentProcess().Id);
            if (myProcess == null)
            {
                return false;
            }
            SetForegroundWindow(myProcess.MainWindowHandle);
		    return true;
		}

        #region shutdown/restart - static class functions

        public static void RestartWindows()
        {
            StartShutDown("-f -r -t 5");
        }

        public static void LogOff()
        {
            StartShutDown("-l");
        }

        public static void ShutDownWindows()
        {
            StartShutDown("-f -s -t 5");
        }

        /// <summary>
        /// do system shutdown specified in argument param
        /// </summary>
        /// <param name="param">ShutDown Parameter</param>
        private static void StartShutDown(string param)
        {
            var startInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd",
                                    WindowStyle = ProcessWindowStyle.Hidden,
                                    Arguments = "/C shutdown " + param
                                };
            Process.Start(startInfo);
        }

        #endregion

		#endregion
	}
}
