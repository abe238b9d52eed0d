using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// This class provides methods for logging in MSI custom actions. Three logging mechanisms are supported:
    /// 1) The MSI log. This is enabled by LogMessageExecute... methods and is only available during the execution phase.
    /// 2) The deferred execution log. This is the same as for method 1. Except that the messages are not available during the MSI execution phase.
    ///    Because custom action data can be only passed in deferred execution. The messages are available in the next user interface phase (= MSI "Server Action" event).
    ///    The messages can be added to a user interface element (i.e. for an msi text control = msi "Display" event). The message can then be seen during deferred execution.
    /// 3) LogMessageUI... is meant for this. 
    /// During the execution phase out of an MSI the LogMessageExecute... methods will only log, but never have any effect on the deferred execution log (no way to communicate from the execution phase to the next user interface phase for deferred actions).
    /// Thus the expected entry can be set by hand for logging :
    /// session["myLog"] = string.Empty; // The element has to be empty to have the message shown
    /// session["myLog"] = some string;  // Show message.
    /// </summary>
    public static class Logger
    {

        /// <summary>
        /// Notification of cancel. The handler of the event has to reset the event arg to
        /// not continue processing after cancel
        /// </summary>
        public static event EventHandler<InstallCanceledReceivedEventArgs> InstallCanceledNotification;


        /// <summary>
        /// This method has to be call when the context is a WindowsInstall MSI custom action during execution, i.e. 
        /// there is a WindowsInstall Session available within a CustomAction method.
        /// 
        /// TAKE CARE that only messages are logged, when before the log function was triggered the status
        /// messages were already enabled via session.Message(InstallMessage.ActionStart, record); in your action.
        /// 
        /// For example:
        /// session.Message(InstallMessage.ActionStart, record);
        /// Logger.LogExecute(session, "Message logged");
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="logline">message to be logged</param>
        /// <see cref="Session.Message"/>
        public static void LogExecute(Session session, string logline)
        {
            // Writes straight to the MSI log through Session.Log. Nothing here touches the "myLog"
            // property, so a dialog bound to that property never sees this text.
            session.Log(logline);
        }


        /// <summary>
        /// Overwrites the "myLog" property with the text and does not append to it. Only the last
        /// call before the dialog refreshes is shown. Nothing goes to the MSI log file.
        /// </summary>
        public static void LogUI(Session session, string logline)
        {
            session["myLog"] = logline;
        }

        /// <summary>
        /// The same as LogExecute(Session session, string logline) but in this case the message has to be composed from a format and arguments
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="format">Formatted log message</param>
        /// <param name="args">Arguments</param>
        /// <see cref="LogExecute(Session session, string logline)"/>
        public static void LogExecute(Session session, string format, params object[] args)
        {
            // The format and arguments are handed to Session.Log, so composing the message is left
            // to the installer library. Braces in the text must follow String.Format rules.
            session.Log(format, args);
        }

        /// <summary>
        /// The same as LogUI(Session session, string logline) but in this case the message has to be composed from a format and arguments
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="format">Formatted log message</param>
        /// <param name="args">Arguments</param>
        /// <see cref="LogUI(Session session, string logline)"/>
        public static void LogUI(Session session, string format, params object[] args)
        {
            // The invariant culture keeps numbers and dates in the UI text identical on every
            // machine, whatever the regional settings of the user.
            string log = string.Format(CultureInfo.InvariantCulture, format, args);
            session["myLog"] = log;
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>MessageResult</returns>
        public static MessageResult ShowLogMessageExecuteError(Session session, LoggerArgs args)
        {
            // Sets the level on the caller's LoggerArgs object, so the same instance keeps Error
            // afterwards. A reused args object carries this level into later calls.
            args.Level = LoggerErrorLevel.Error;
            return ShowLogMessageExecute(session, args);
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>MessageResult</returns>
        public static MessageResult ShowLogMessageExecuteWarning(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Warning;
            return ShowLogMessageExecute(session, args);
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <param name="level">Logging level (Error, Warning, User, Process)</param>
        /// <returns>MessageResult</returns>
        public static MessageResult ShowLogMessage(Session session, LoggerArgs args, LoggerErrorLevel level)
        {
            // Any LoggerErrorLevel is accepted here. Process gets its own handling in
            // ShowLogMessageExecute, where it is sent as a plain warning without buttons or icon.
            args.Level = level;
            return ShowLogMessageExecute(session, args);
        }


        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>MessageResult</returns>
        public static MessageResult ShowLogMessageExecuteInfo(Session session, LoggerArgs args)
        {
            // User is the level that maps to Information, both as the icon and as the word in the
            // log line.
            args.Level = LoggerErrorLevel.User;
            return ShowLogMessageExecute(session, args);
        }

        /// <summary>
        /// Log only an error
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageExecuteError(Session session, LoggerArgs args)
        {
            // Like the Show variants, this mutates args.Level on the passed object. The message
            // only reaches the MSI log and no message box is shown.
            args.Level = LoggerErrorLevel.Error;
            LogMessageExecute(session, args);
        }

        /// <summary>
        /// Log only a warning
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageExecuteWarning(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Warning;
            LogMessageExecute(session, args);
        }

        /// <summary>
        /// Log only a message with specified level
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        /// <param name="level">Logging level (Error, Warning, User, Process)</param>
        public static void LogMessage(Session session, LoggerArgs args, LoggerErrorLevel level)
        {
            args.Level = level;
            LogMessageExecute(session, args);
        }

        /// <summary>
        /// Log only an informational
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageExecuteInfo(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.User;
            LogMessageExecute(session, args);
        }



        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowLogMessageUIError(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Error;
            return ShowLogMessageUI(session, args);
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowLogMessageUIWarning(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Warning;
            return ShowLogMessageUI(session, args);
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowLogMessageUIInfo(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.User;
            return ShowLogMessageUI(session, args);
        }

        /// <summary>
        /// Log only an error
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageUIError(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Error;
            LogMessageUI(session, args);
        }

        /// <summary>
        /// Log only a warning
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageUIWarning(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.Warning;
            LogMessageUI(session, args);
        }

        /// <summary>
        /// Log only an informational
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">Logging arguments</param>
        public static void LogMessageUIInfo(Session session, LoggerArgs args)
        {
            args.Level = LoggerErrorLevel.User;
            LogMessageUI(session, args);
        }

        #region Private methods

        /// <summary>
        /// Selects how Simple and Rollback formats are laid out. In the execute context the title
        /// is folded into the message text, because the record sent to the installer has no
        /// separate title field.
        /// </summary>
        private enum LoggerContext
        {
            installUI = 0,
            installExecute = 1
        }

        
        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>MessageResult</returns>
        public static MessageResult ShowLogMessageExecute(Session session, LoggerArgs args)
        { 
            // messageBoxTitle is filled but not used on this path. The installer message takes
            // only the record, so any title has to live inside messageBoxDisplay.
            MessageBoxIcon messageBoxIcon; 
            string messageBoxTitle;
            string messageBoxDisplay;
            string warningText;

            // Check for valid values and format arguments
            FormatShowMessage(args, LoggerContext.installExecute, out messageBoxIcon, out messageBoxTitle, out messageBoxDisplay, out warningText);

            // Always log also to log file, because via Session.Message the log
            // file message "MSI Information 2929.Info 2. : " - without any real
            // log text - would be generated

            if(args.LoggerException != null)
            {
                session.Log("{0} {1}: {2}: {3}",
                    args.SourceDescription,
                    warningText,
                    args.Comment,
                    args.LoggerException.ToString());
            }
            else
            {                
                session.Log("{0} {1}: {2}",
                    args.SourceDescription,
                    warningText,
                    args.Comment);
            }

            // Default MsiRecordFormat
            string messageRecordFormat = args.WindowsInstallerRecordFormat;
            // With no explicit format and no installer error number, the format "[2]" is used,
            // which points at the Message field. With an error number, the format stays empty so
            // the installer takes the text of that error.
            if (string.IsNullOrEmpty(messageRecordFormat))
            {
                if (!args.WindowsInstallerErrorNumber.HasValue)
                {
                    messageRecordFormat = "[" + LoggerErrorRecordFieldIds.Message + "]";
                }
            }

            // Guarantee that in every case - also in case of an exception the record is closed.
            // This is important, because otherwise the InstallerHandle will not be closed and
            // thus be left open, if the Message function throws an exception.
            Record messageRecord = null;
            try
            {
                // Create a new message record for every time, this function is called
                // because apparently re-using the same object doesn't work well.
                messageRecord = new Record(4);
                messageRecord[LoggerErrorRecordFieldIds.WindowsInstallerRecordFormat] = messageRecordFormat;
                messageRecord[LoggerErrorRecordFieldIds.WindowsInstallerErrorNumber] = args.WindowsInstallerErrorNumber;
                messageRecord[LoggerErrorRecordFieldIds.Message] = messageBoxDisplay;
                messageRecord[LoggerErrorRecordFieldIds.UserDefinedErrorNumber] = args.UserDefinedMessageId;
                                
                // Icon, buttons and default-button values from Windows Forms have the same numeric
                // flags as the Win32 MessageBox constants. Because of that they can be OR'ed
                // directly into the InstallMessage value.
                InstallMessage installMessage = (InstallMessage)messageBoxIcon;
                if (args.MessageBoxButtons != null)
                {
                    installMessage = installMessage | (InstallMessage)args.MessageBoxButtons.Value;
                }   
                else
                {
                    installMessage |= (InstallMessage)MessageBoxButtons.OK; // Default buttons
                }

                if (args.MessageBoxDefaultButton != null)
                {
                    installMessage = installMessage | (InstallMessage)args.MessageBoxDefaultButton.Value;
                }
                else
                {
                    installMessage |= (InstallMessage)MessageBoxDefaultButton.Button1; // Default button
                }

                MessageResult messageResult;

                try
                {
                    // Error, Warning and User combine the message type with icon and button flags.
                    // Process sends a plain warning without them. Any other level is not shown and
                    // counts as OK.
                    switch (args.Level)
                    {
                        case LoggerErrorLevel.Error:
                            messageResult = session.Message(InstallMessage.Error | installMessage, messageRecord);
                            break;
                        case LoggerErrorLevel.Warning:
                            messageResult = session.Message(InstallMessage.Warning | installMessage, messageRecord);
                            break;
                        case LoggerErrorLevel.User:
                            messageResult = session.Message(InstallMessage.User | installMessage, messageRecord);
                            break;
                        case LoggerErrorLevel.Process:
                            messageResult = session.Message(InstallMessage.Warning, messageRecord);
                            break;
                        default:
                            // Nothing to do
                            messageResult = MessageResult.OK;
                            break;
                    }
                }
                catch(InstallCanceledException)
                {
                    messageResult = MessageResult.Cancel;

                    // If the exception was not handled then throw it again
                    if (!NotifyInstallCancelledReceivedHandlers())
                        throw;
                }

                return messageResult;                
            }
            finally
            {
                // The record can be null here if the Record constructor itself threw. In that case
                // there is nothing to close.
                if (messageRecord != null)
                {
                    messageRecord.Close();
                }
            }
        }

        /// <summary>
        /// For more information about MsiRecordFormat see http://msdn.microsoft.com/en-us/library/windows/desktop/aa371260.aspx
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="args">LoggerArgs arguments object for logging</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowLogMessageUI(Session session, LoggerArgs args)
        {
            MessageBoxIcon messageBoxIcon;
            string messageBoxTitle;
            string messageBoxDisplay;
            string warningText;


            // Check for valid values and format arguments
            FormatShowMessage(args, LoggerContext.installUI, out messageBoxIcon, out messageBoxTitle, out messageBoxDisplay, out warningText);


            // Log the error
            if (args.LoggerException != null)
            {
                // In the UI context the text goes to the "myLog" property instead of the MSI log.
                // A dialog control bound to that property can then display it.
                session["myLog"] = string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}: {3}",
                    args.SourceDescription,
                    warningText,
                    args.Comment,
                    args.LoggerException.ToString());
               
            }
            else
            {
                session["myLog"] = string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}",
                    args.SourceDescription,
                    warningText,
                    args.Comment);

                

                
            }

            // A Windows Forms message box is used directly, since the UI phase shows its own
            // dialog. Null buttons fall back to OK, and a null default button falls back to the
            // first button.
            return MessageBox.Show(messageBoxDisplay, messageBoxTitle, args.MessageBoxButtons ?? MessageBoxButtons.OK, messageBoxIcon, args.MessageBoxDefaultButton ?? MessageBoxDefaultButton.Button1);

        }


        /// <summary>
        /// Checks only SourceDescription and Comment. DisplayComment and the format settings are
        /// not required, because nothing is shown to the user.
        /// </summary>
        public static void LogMessageExecute(Session session, LoggerArgs args)
        {
            string warningText;

            // Check for valid values and format arguments
            FormatLogMessage(args, out warningText);

            if (args.LoggerException != null)
            {
                session.Log("{0} {1}: {2}: {3}",
                    args.SourceDescription,
                    warningText,
                    args.Comment,
                    args.LoggerException.ToString());
            }
            else
            {
                session.Log("{0} {1}: {2}",
                    args.SourceDescription,
                    warningText,
                    args.Comment);
            }
        }

        public static void LogMessageUI(Session session, LoggerArgs args)
        {
            string warningText;

            // Check for valid values and format arguments
            FormatLogMessage(args, out warningText);

            if (args.LoggerException != null)
            {
                session["myLog"] = string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}: {3}",
                    args.SourceDescription,
                    warningText,
                    args.Comment,
                    args.LoggerException.ToString());               
            }
            else
            {
                session["myLog"] = string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}",
                    args.SourceDescription,
                    warningText,
                    args.Comment);
               
            }
        }

        /// <summary>
        /// Throws before anything is logged or shown if required text is missing. Callers therefore
        /// get no partial output when the args are invalid.
        /// </summary>
        private static void FormatShowMessage(LoggerArgs args, LoggerContext context,
            out MessageBoxIcon messageBoxIcon, out string messageBoxTitle, out string messageBoxDisplay,
            out string warningText)
        {

            #region Check for valid combinations
            if (string.IsNullOrEmpty(args.SourceDescription))
            {
                throw new ArgumentNullException("args", "SourceDescription must not be null or empty");
            }

            if (string.IsNullOrEmpty(args.Comment))
            {
                throw new ArgumentNullException("args",
                                                     "Comment must not be null or empty");
            }

            if (string.IsNullOrEmpty(args.DisplayComment))
            {
                throw new ArgumentNullException("args",
                                                     "DisplayComment must not be null or empty");
            }

            if (args.WindowsInstallerErrorNumber != null &&
                args.WindowsInstallerErrorNumber < 0)
            {
                throw new ArgumentException("MsiErrorNumber must be null or a non-negative integer",
                                            "args");
            }

            // OwnFormat relies entirely on the caller's record setup. Without a record format or
            // an installer error number, the installer would have nothing to render.
            if (args.Format == LoggerArgsFormat.OwnFormat &&
                string.IsNullOrEmpty(args.WindowsInstallerRecordFormat) &&
                args.WindowsInstallerErrorNumber == null)
            {
                throw new ArgumentNullException("args",
                                                     "Either MsiRecordFormat or MsiErrorNumber must not be null or empty if format = OwnFormat is specified");
            }

            #endregion 


            string messageBoxTitleInternal = null;

            string messageBoxDisplayInternal = FormatMessageFormatPart(ref args, context, ref messageBoxTitleInternal);
          
            // The returned args is the same reference that was passed in, because
            // FormatMessageLevelPart never replaces it.
            args = FormatMessageLevelPart(args, out messageBoxIcon, out warningText);


            messageBoxTitle = messageBoxTitleInternal; // Return via out parameter
            messageBoxDisplay = messageBoxDisplayInternal; // Return via out parameter
        }

        /// <summary>
        /// args is passed by reference but never reassigned here. messageBoxTitle is only set in
        /// the UI context for the formats that carry a title.
        /// </summary>
        private static string FormatMessageFormatPart(ref LoggerArgs args, LoggerContext context, ref string messageBoxTitle)
        {
            string messageBoxDisplayInternal;

            switch (args.Format)
            {
                case LoggerArgsFormat.Simple:

                    if (context == LoggerContext.installExecute)
                    {
                        if (string.IsNullOrEmpty(args.DisplayTitle))
                        {
                            messageBoxDisplayInternal = args.DisplayComment;
                        }
                        else
                        {
                            // Example: title "Setup" and comment "Disk full" give "Setup:\n\nDisk
                            // full" as one block of text.
                            messageBoxDisplayInternal = args.DisplayTitle + ":\n\n" +
                                                args.DisplayComment;
                        }
                    }
                    else
                    {
                        messageBoxTitle = args.DisplayTitle;
                        messageBoxDisplayInternal = args.DisplayComment;
                    }

                    break;

                case LoggerArgsFormat.SimpleNoTitle:
                    messageBoxDisplayInternal = args.DisplayComment;
                    break;

                case LoggerArgsFormat.Rollback:
                    if (context == LoggerContext.installExecute)
                    {
                        if (string.IsNullOrEmpty(args.DisplayTitle))
                        {
                            // The execute context mentions rollback because the installer can
                            // still roll back. The UI context only says close, since no changes
                            // are being made yet.
                            messageBoxDisplayInternal = args.DisplayComment +
                                                "\n\nInstallation needs to rollback/close. See MSI log for more information.";
                        }
                        else
                        {
                            messageBoxDisplayInternal = args.DisplayTitle + ":\n\n" +
                                                args.DisplayComment +
                                                "\n\nInstallation needs to rollback/close. See MSI log for more information.";
                        }
                    }
                    else
                    {
                        messageBoxTitle = args.DisplayTitle;
                        messageBoxDisplayInternal = args.DisplayComment +
                                            "\n\nInstallation needs to close. See MSI log for more information.";
                    }

                    break;

                case LoggerArgsFormat.RollbackNoTitle:
                    if (context == LoggerContext.installExecute)
                    {
                        messageBoxDisplayInternal = args.DisplayComment +
                                            "\n\nInstallation needs to rollback/close. See MSI log for more information.";
                    }
                    else
                    {
                        messageBoxDisplayInternal = args.DisplayComment +
                                            "\n\nInstallation needs to close. See MSI log for more information.";
                    }

                    break;

                case LoggerArgsFormat.OwnFormat:
                    messageBoxDisplayInternal = args.DisplayComment;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("args",
                                                                "args.Format not defined by LoggerArgsFormat");
            }

            return messageBoxDisplayInternal;
        }

        /// <summary>
        /// Any level other than Error or Warning, including Process, gets the information icon and
        /// the word "Information".
        /// </summary>
        private static LoggerArgs FormatMessageLevelPart(LoggerArgs args, out MessageBoxIcon  messageBoxIcon, out string warningText)
        {
           
            switch (args.Level)
            {
                case LoggerErrorLevel.Error:
                    messageBoxIcon = MessageBoxIcon.Error;
                    warningText = "Failure";
                    break;

                case LoggerErrorLevel.Warning:
                    messageBoxIcon = MessageBoxIcon.Warning;
                    warningText = "Warning";
                    break;

                default:
                     warningText = "Information";
                    messageBoxIcon = MessageBoxIcon.Information;
                    break;
            }

            // args must be passed back, because we might set new default value in this method
            return args;
        }

        private static void FormatLogMessage(LoggerArgs args, out string warningText)
        {

            #region Check for valid combinations
            if (string.IsNullOrEmpty(args.SourceDescription))
            {
                throw new ArgumentNullException("args", "SourceDescription must not be null or empty");
            }

            if (string.IsNullOrEmpty(args.Comment))
            {
                throw new ArgumentNullException("args",
                                                     "Comment must not be null or empty");
            }
            #endregion 
            
               

            switch (args.Level)
            {
                case LoggerErrorLevel.Error:
                    warningText = "Failure";
                    break;

                case LoggerErrorLevel.Warning:
                    warningText = "Warning";
                    break;

                default:
                    warningText = "Information";
                    break;
            }

           
        }
        #endregion


        /// <summary>
        /// This method has to be call when the context is a WindowsInstall MSI custom action during execution, i.e. 
        /// there is a WindowsInstall Session available within a CustomAction method.
        /// 
        /// TAKE CARE that only messages are logged, when before the log function was triggered the status
        /// messages were already enabled via session.Message(InstallMessage.ActionStart, record); in your action.
        /// 
        /// </summary>
        /// <param name="session">WindowsInstall session object</param>
        /// <param name="actionName">Action name</param>
        /// <param name="actionDescription">Action description</param>
        /// <param name="actionDataTemplate">Action data template</param>
        /// <see cref="Session.Message"/>
        public static void SimpleActionStartMessage(Session session, string actionName, string actionDescription, string actionDataTemplate)
        {

            // The record holds three fields: action name, description and data template, in the
            // order that ActionStart expects.
            Record record = new Record(3);

            // Guarantee that in every case - also in case of an exception the handle is closed.
            // This is important, because otherwise the installer handle will not be closed and
            // thus be left open, if the Message function throws an exception.
            try
            {
                record[1] = actionName;
                record[2] = actionDescription;
                record[3] = actionDataTemplate;

                try
                {
                    session.Message(InstallMessage.ActionStart, record);                  
                }
                catch (InstallCanceledException)
                {
                    // If the exception was not handled then throw it again
                    if (!NotifyInstallCancelledReceivedHandlers())
                        throw;
                }
            }
            finally
            {
                record.Close();
            }
        } // Method



        /// <summary>
        /// Returns true only if a subscriber set ExceptionHandled. With no subscribers the result
        /// is false and the caller rethrows the cancel.
        /// </summary>
        private static bool NotifyInstallCancelledReceivedHandlers()
        {
            InstallCanceledReceivedEventArgs eventArgs = new InstallCanceledReceivedEventArgs();

            EventHandler<InstallCanceledReceivedEventArgs> handler = InstallCanceledNotification;
            if (handler != null)
            {
                // The sender is null because the logger is static. Every subscriber sees the same
                // event args, so the last one to set ExceptionHandled wins.
                handler(null, eventArgs);
            }
            
            return eventArgs.ExceptionHandled;
        } 
    }
}
