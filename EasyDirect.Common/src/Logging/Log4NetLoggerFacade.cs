using System;
using EasyDirect.Common.Exceptions;

namespace EasyDirect.Common.Logging
{
    /// <summary>
    /// Log4Net implementation of ILoggerFacade.
    /// Wraps the default Log4Net Logger and exposes its functionality.
    /// More importantly is that it provides full access to the Logger.-methods
    /// without passing them through an extra layer of indirection.
    /// </summary>
    public class Log4NetLoggerFacade : ILoggerFacade
    {
        /// <summary>
        /// Tracing methods to be used by quality when they want to log their messages to a file for diagnostic purpose.
        /// These methods do not log anything and exist just for backward compatibility.
        /// </summary>
        public void Trace(string message, params object[] args) { }

        /// <summary>
        /// Debugging methods to be used when developer wants to log their messages to a file for diagnostic purpose.
        /// These methods do not log anything and exist just for backward compatibility.
        /// </summary>
        public void Debug(string message, params object[] args) { }

        /// <summary>
        /// Verbose methods to be used when quality wants to log their messages to a file for diagnostic purpose.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="args">The arguments of the message, if present will replace the message in a string.format style</param>
        public void LogVerbose(string message, params object[] args)
        {
            // Forwards unchanged; the static Logger detects frames from this class and reports the
            // original caller as the log location.
            Logger.LogVerbose(message, args);
        }

        /// <summary>
        /// Informational methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="args">The arguments of the message, if present will replace the message in a string.format style</param>
        public void LogInfo(string message, params object[] args)
        {
            Logger.LogInfo(message, args);
        }

        /// <summary>
        /// Notice methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="args">The arguments of the message, if present will replace the message in a string.format style</param>
        public void LogNotice(string message, params object[] args)
        {
            Logger.LogNotice(message, args);
        }

        /// <summary>
        /// Warning methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="args">The arguments of the message, if present will replace the message in a string.format style</param>
        public void LogWarning(string message, params object[] args)
        {
            Logger.LogWarning(message, args);
        }

        /// <summary>
        /// Error methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="args">The arguments of the message, if present will replace the message in a string.format style</param>
        public void LogError(string message, params object[] args)
        {
            Logger.LogError(message, args);
        }

        /// <summary>
        /// Logging an exception
        /// </summary>
        /// <param name="exception">The exception to log</param>
        /// <returns>An exception</returns>
        public EasyDirectException LogError(Exception exception)
        {
            // Returns the EasyDirectException produced by Logger, so callers can throw the wrapped
            // result.
            return Logger.LogError(exception);
        }
    }
}
