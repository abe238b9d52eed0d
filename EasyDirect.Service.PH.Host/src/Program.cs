/*
 * Entry point that hands one pH service instance to the Windows service runtime and logs any
 * failure.
 */
using System;
using EasyDirect.Common.Logging;

namespace EasyDirect.Service.PH.Host
{
    internal static class Program
    {
        /// <summary>
        /// Main entry point of the application
        /// </summary>
        private static void Main()
        {
            try
            {
                Logger.LogInfo("Windows service static void Main");
                // Run blocks until the service stops; an exception is logged and not rethrown, so
                // Main returns.
                System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] { new EasyDirectPhWindowsServiceHost() });
            }
            catch (Exception exception)
            {
                Logger.LogError("Service Host: Failed to start service", exception);
            }
        }
    }
}
