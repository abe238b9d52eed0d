using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;
using System.Windows;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Controls.EasyDirectMsgBox;

namespace EasyDirect.UI.PH.Helpers
{
    /// <summary>
    /// Helper class for EasyDirect pH Service process.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ServiceHelper
    {
        private const string ServiceName = "EasyDirect pH";

        /// <summary>
        /// This method will wait for the EasyDirect Service to be running if it is stopped or stopping.
        /// </summary>
        /// <returns>True If service is running, False otherwise.</returns>
        public static bool StartService()
        {
            using (ServiceController easyDirectpHService = new ServiceController(ServiceName))
            {
                try
                {
                    // The wait is entered only when the service is stopped or stopping, and it
                    // lasts at most 30 seconds. A timeout throws and is logged, giving false.
                    if (easyDirectpHService.Status.Equals(ServiceControllerStatus.Stopped) ||
                        easyDirectpHService.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        easyDirectpHService.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }

                    // StartPending counts as success, so callers may go ahead before the service
                    // is fully running.
                    if (easyDirectpHService.Status.Equals(ServiceControllerStatus.Running) ||
                        easyDirectpHService.Status.Equals(ServiceControllerStatus.StartPending))
                    {
                        return true;
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, such as a missing service or a timeout, is logged and turned
                    // into a false result.
                    Logger.LogError(exception);
                }

                return false;
            }
        }

        /// <summary>
        /// Opens a simple error message box.
        /// </summary>
        /// <param name="errorMessage">
        /// The error message to show.
        /// </param>
        /// <param name="caption">
        /// The caption of the messagebox window.
        /// </param>
        public static void ShowErrorMessageBox(string errorMessage, string caption)
        {
            EasyDirectMessageBox.Show(errorMessage, caption, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
        }
    }
}
