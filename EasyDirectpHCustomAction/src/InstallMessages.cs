using System;

using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// This class allows process bar messages
    /// </summary>
    public static class InstallMessages
    {
        /// <summary>
        /// This function sends information messages regarding the processbar, changing it values and registering the current position.
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <param name="currentValue">Current position value</param>
        /// <param name="totalStatements">Total actions values</param>
        public static void UpdateProgressBar(Session session, int currentValue, int totalStatements)
        {
            // Progress message type 0 resets the bar: field 2 is the total ticks and field 3 = 0
            // means forward progress.
            using (Record message = new Record(3))
            {
                try
                {
                    // Every call resets the bar to totalStatements before stepping, so the
                    // position is not cumulative across calls.
                    message[1] = 0; // Set the control event of ProgressBar type
                    message[2] = totalStatements; // Number of actions
                    message[3] = 0;
                    session.Message(InstallMessage.Progress, message);

                    using (Record progressRecord = new Record(3))
                    {
                        // Type 2 increments the bar by field 2, following the installer's
                        // Progress message rules.
                        progressRecord[1] = 2; // Increment Progress by a value
                        progressRecord[2] = currentValue; // by current value
                        progressRecord[3] = 0;

                        session.Message(InstallMessage.Progress, progressRecord);
                    }
                }
                catch (InstallerException ie)
                {
                    #region MessageBoxRegion
                    LoggerArgs loggerArgs = new LoggerArgs();
                    loggerArgs.SourceDescription = "UpdateProgressBar";
                    loggerArgs.Comment = "A SystemException exception has occurred";
                    loggerArgs.LoggerException = ie;
                    loggerArgs.DisplayTitle = "During updating the process bar";
                    loggerArgs.DisplayComment = "An unexpected exception has occurred";
                    loggerArgs.Format = LoggerArgsFormat.Rollback;

                    Logger.LogMessage(session, loggerArgs, LoggerErrorLevel.Process);
                    #endregion
                }
            }
        }
    }
}
