/*
 * Wraps Windows service control: lookup, existence test, start, stop, running check and removal
 * through sc.exe. Every method except Uninstall catches exceptions, logs them and returns null or
 * false, so callers see a failure only in the return value.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;

namespace Alrinor.ObtaVia.Core
{
    public static class Service
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Matches on the display name, ignoring case, and returns the first match or null; Exist
        /// compares the internal service name instead.
        /// </summary>
        public static ServiceController GetService(string serviceName)
        {
            try 
	        {	        
		        var services = ServiceController.GetServices();
                return services.FirstOrDefault(service => String.Compare(service.DisplayName, serviceName, StringComparison.OrdinalIgnoreCase) == 0);
	        }
	        catch (Exception ex)
	        {
		        Logger.ErrorFormat("Get Service {0} failed: {1}", serviceName, ex);
                return null;
	        }
        }

        public static bool Exist(string serviceName)
        {
            try
            {
                var services = ServiceController.GetServices();
                // Compares ServiceName rather than DisplayName, so a name found here may not be
                // found by GetService.
                return services.Any(service => String.Compare(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase) == 0);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exist Service {0} failed: {1}", serviceName, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the service reaches Running within the timeout. Starting a
        /// service that is already running throws InvalidOperationException, a timeout throws as
        /// well, and both end as false.
        /// </summary>
        public static bool Start(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                using (var serviceController = new ServiceController(serviceName))
                {
                    serviceController.Start();
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeoutMilliseconds));
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Start Service {0} failed: {1}", serviceName, ex);
                return false;
            }
        }

        public static bool IsRunning(string serviceName)
        {
            try
            {
                using (var serviceController = new ServiceController(serviceName))
                {
                    return serviceController.Status == ServiceControllerStatus.Running;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("check running state for Service {0} failed: {1}", serviceName, ex);
                return false;
            }
        }

        /// <summary>
        /// InvalidOperationException, raised for example when the service does not exist or is not
        /// running, is logged only at info level; every failure returns false.
        /// </summary>
        public static bool Stop(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                using (var serviceController = new ServiceController(serviceName))
                {
                    serviceController.Stop();
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeoutMilliseconds));
                }

                return true;
            }
            catch (InvalidOperationException ex)
            {
                Logger.InfoFormat("Stop Service {0} failed: {1}.", serviceName, ex);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Stop Service {0} failed: {1}.", serviceName, ex);
            }

            return false;
        }

        /// <summary>
        /// Quotes are stripped from the name so it stays a single quoted argument, and null becomes
        /// an empty name. The result says only whether sc.exe exited within the timeout, not
        /// whether the deletion succeeded; if the process cannot be started, the exception reaches
        /// the caller.
        /// </summary>
        public static bool Uninstall(string serviceName, int timeoutMilliseconds)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = "sc.exe";
                process.StartInfo.Arguments = string.Format("delete \"{0}\"", (serviceName ?? string.Empty).Replace("\"", string.Empty));
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();

                return process.WaitForExit(timeoutMilliseconds);
            }
        }
    }
}
