/*
 * Checks the extra launch conditions stored in the LaunchConditionCustom table. It evaluates each
 * row's condition in the order the view returns them. The first condition that is false has its
 * description formatted and shown through the logger with the row's message id, and the action
 * returns SkipRemainingActions. Installer or system errors return Failure, and the view and any
 * open record are always closed.
 */
using System;
using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// This class allows to make launches conditions before installation
    /// </summary>
    public static class LaunchConditions
    {
        /// <summary>
        /// Verify launch conditions, custom table
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <returns>Returns specific values giving execution to Installer service</returns>
        [CustomAction]
        public static ActionResult ValidateLaunchConditionCustom(Session session)
        {
            session.Log("Begin GlobalChecks.ValidateLaunchConditionCustom()");

            ActionResult installAction = ActionResult.Success;
            View view = null;
            Record record = null;

            try
            {
                // The column order sets the indexes read below: 1 is Condition, 2 is Description
                // and 3 is Code.
                view = session.Database.OpenView("SELECT `Condition`, `Description`, `Code` FROM `LaunchConditionCustom`");
                view.Execute();

                session.Log("Checking additional LaunchConditions...");
                session.Log("Condition\tDescription:");
                foreach (Record rec in view)
                {
                    // Keeps the current row so the finally block can close it when the loop breaks
                    // or throws. It is set back to null after a normal close so the row is not
                    // closed twice.
                    record = rec;

                    string condition = rec.GetString(1);
                    string description = rec.GetString(2);
                    int messageId = rec.GetInteger(3);
                    session.Log("{0}\t{1}", condition, description);

                    // The condition is evaluated with installer condition syntax against current
                    // session properties.
                    if (!session.EvaluateCondition(condition))
                    {
                        session.Log("Begin GlobalChecks.ValidateLaunchConditionCustom() Check evaluated to false. Installation will terminate.");

                        #region Message Box Send

                        LoggerArgs loggerArgs = new LoggerArgs();
                        loggerArgs.SourceDescription = "GlobalChecks.ValidateLaunchConditionCustom()";
                        loggerArgs.Comment = "Check evaluated to false. Installation will terminate.";
                        loggerArgs.DisplayTitle = string.Empty;
                        // session.Format replaces property references in the description, and then
                        // each literal backslash-n pair becomes a real line break before display.
                        loggerArgs.DisplayComment = FormatEscapedChars(session.Format(description));
                        loggerArgs.Format = LoggerArgsFormat.Simple;
                        // The Code column value is passed as the message id the logger is to show.
                        loggerArgs.UserDefinedMessageId = messageId;

                        Logger.ShowLogMessage(session, loggerArgs, LoggerErrorLevel.Process);

                        #endregion

                        // SkipRemainingActions tells the installer to run no further actions. The
                        // break leaves rec open for the finally block to close.
                        installAction = ActionResult.SkipRemainingActions;
                        break;
                    }

                    session.Log("Check passed.");

                    rec.Close();
                    record = null;
                }
            }
            catch (InstallerException)
            {
                session.Log("GlobalChecks.ValidateLaunchConditionCustom() An InstallerException has occurred");
                installAction = ActionResult.Failure;
            }
            catch (SystemException)
            {
                // Any other SystemException, such as a null or malformed column value, also ends
                // the action with Failure.
                session.Log("GlobalChecks.ValidateLaunchConditionCustom() A SystemException has occurred");
                installAction = ActionResult.Failure;
            }
            finally
            {
                if (record != null)
                    record.Close();

                if (view != null)
                    view.Close();
            }

            return installAction;
        }

        private static string FormatEscapedChars(string stringToFormat)
        {
            // Only the two-character sequence backslash followed by n is changed. Other escapes
            // such as backslash-t stay as written.
            return stringToFormat.Replace("\\n", "\n");
        }
    }
}
