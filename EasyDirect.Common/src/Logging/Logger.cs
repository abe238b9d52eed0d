namespace EasyDirect.Common.Logging
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using log4net;
    using log4net.Core;
    using log4net.Util;
    using LogLevel = log4net.Core.Level;

    /// <summary>
    /// Logger class for logging purpose.
    /// </summary>  
    public static class Logger
    {
        /// <summary>
        /// Output stack trace as an additional information to the log output.  By setting this flag to false,
        /// it forces the logger to not include stack trace of the exception output.
        /// </summary>
        private const bool IncludeStackTrace = true;

        /// <summary>
        /// String to use at the end of a generic type to trim it off.
        /// </summary>
        private static readonly char[] GenericTypeNameTail = { '`', ' ', '1' };

        /// <summary>
        /// EasyDirect logger wrapper object.
        /// </summary>
        private static readonly ILog EasyDirectLogger;

        /// <summary>
        /// Initialises static members of the <see cref="Logger"/> class.
        /// </summary>
        static Logger()
        {
            // The logger is obtained before log4net is configured; log4net loggers pick up
            // configuration applied later.
            EasyDirectLogger = LogManager.GetLogger(typeof(Logger));
            LoggingConfiguration.InitializeLog4Net();
        }

        /// <summary>
        /// Gets the culture that should be used during logging, to prevent exceptions occurring because
        /// of the current culture not being supported.
        /// </summary>
        public static CultureInfo DefaultCultureForLogging
        {
            get { return CultureInfo.InvariantCulture; }
        }

        /// <summary>
        /// Gets the language that should be used during logging, to prevent exceptions occurring because
        /// of the current language not being supported.
        /// </summary>
        public static CultureInfo DefaultLanguageForLogging
        {
            get { return CultureInfo.InvariantCulture; }
        }

        /// <summary>
        /// Gets the short type name.
        /// </summary>
        /// <param name="typeToLog">Type of the object.</param>
        /// <returns>A string representation of the type name.</returns>
        public static string GetShortTypeName(Type typeToLog)
        {
            ContractChecks.Requires<EasyDirectFatalException>(typeToLog != null, "typeToLog is null");

            var typeName = typeToLog.Name;
            if (typeToLog.IsGenericType)
            {
                // TrimEnd strips any trailing mix of backtick, space and 1, so List`1 becomes
                // List; a name like Dictionary`2 keeps its suffix as Dictionary`2.
                typeName = typeName.TrimEnd(GenericTypeNameTail);
                Type[] types = typeToLog.GetGenericArguments();

                // Only the first generic argument is shown: List<int> gives List[Int32].
                if (types[0] != null)
                {
                    typeName = string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", typeName, types[0].Name);
                }
            }

            return typeName;
        }

        /// <summary>
        /// Trace methods to be used by quality when they want to log their messages to a file for diagnostic purpose.
        /// This logger will be conditionally compiled out when we create the release build.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        [Conditional("DEBUG")]
        public static void Trace(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Trace)
            {
                // Trace and Debug never attach the stack trace, keeping these frequent entries
                // short.
                Log(LogLevel.Trace, !IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Debugging methods to be used when developer wants to log their messages to a file for diagnostic purpose.
        /// This logger will be conditionally compiled out when we create the release build.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        [Conditional("DEBUG")]
        public static void Debug(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Debug)
            {
                Log(LogLevel.Debug, !IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Verbose methods to be used when quality wants to log their messages to a file for diagnostic purpose.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        public static void LogVerbose(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Verbose)
            {
                // Verbose and higher levels always attach the current stack trace as the
                // StackTrace property.
                Log(LogLevel.Verbose, IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Informational methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        public static void LogInfo(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Info)
            {
                Log(LogLevel.Info, IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Notice methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        public static void LogNotice(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Notice)
            {
                Log(LogLevel.Notice, IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Warning methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        public static void LogWarning(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Warn)
            {
                Log(LogLevel.Warn, IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Error methods to be used when PS, CT or other trained users want to log their messages to a file.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="toLog">The arguments of the message, if present will replace the message in a string.format style.</param>
        public static void LogError(string message, params object[] toLog)
        {
            if (EasyDirectLogger.Logger.Repository.Threshold <= LogLevel.Error)
            {
                Log(LogLevel.Error, IncludeStackTrace, message, toLog);
            }
        }

        /// <summary>
        /// Log an exception.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        /// <returns>An EasyDirectException object.</returns>
        public static EasyDirectException LogError(Exception exception)
        {
            EasyDirectException easyDirectException;
            
            if (exception != null)
            {
                // Non-EasyDirect exceptions are wrapped in a new fatal exception with the original
                // as inner exception; the original is what gets logged.
                easyDirectException = exception as EasyDirectException ?? new EasyDirectFatalException(exception.Message, exception);

                // IsLogged prevents duplicate entries when the same exception is passed up through
                // several catch blocks that each log it.
                if (!easyDirectException.IsLogged)
                {
                    LogException(exception);
                    easyDirectException.IsLogged = true;
                }
            }
            else
            {
                // A null argument is not logged; it only returns a fatal exception describing the
                // misuse.
                easyDirectException = new EasyDirectFatalException("Method called without exception instance.");
            }

            return easyDirectException;
        }
        
        /// <summary>
        /// Log an exception.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        private static void LogException(Exception exception)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exception != null, "exception is null");

            StringBuilder logMessage = new StringBuilder();

            ComposeMessageForException(exception, logMessage);

            // Skipping two frames drops LogException and LogError so the trace starts at the
            // caller.
            var stackTrace = string.IsNullOrEmpty(exception.StackTrace) 
                ? new StackTrace(2, true)   // stack trace is lost so we have to capture them here
                : new StackTrace(exception, true);  // want to keep stack trace of the original exception object

            Log(LogLevel.Error, stackTrace, IncludeStackTrace, logMessage.ToString());
        }

        /// <summary>
        /// Compose the message for the specific exception.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        /// <param name="stringBuilder">An accumulative message string builder.</param>
        private static void ComposeMessageForException(Exception exception, StringBuilder stringBuilder)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exception != null, "exception is null");
            ContractChecks.Requires<EasyDirectFatalException>(stringBuilder != null, "stringBuilder is null");

            string exceptionData = GetUserDefinedExceptionData(exception);

            // Inner exceptions are appended recursively, so the message lists the whole chain from
            // outer to innermost.
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "Exception message: {0}\r\n\r\n", exception.Message);
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "Exception data: {0}\r\n", exceptionData);
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "Exception type: {0}", exception.GetType().FullName);

            if (exception.InnerException != null)
            {
                stringBuilder.Append("\r\n\r\nInner exception:\r\n\r\n");
                ComposeMessageForException(exception.InnerException, stringBuilder);
            }
        }

        /// <summary>
        /// Output user defined exception data (if any) for logger to use.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        /// <returns>A message string that contains user defined exception data.</returns>
        private static string GetUserDefinedExceptionData(Exception exception)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exception != null, "exception is null");

            StringBuilder sb = new StringBuilder();

            if (exception.Data.Count != 0)
            {
                foreach (var de in exception.Data)
                {
                    // Data is an IDictionary, so each non-null item is a DictionaryEntry and the
                    // cast cannot fail.
                    if (de != null)
                    {
                        var dictEntry = (DictionaryEntry)de;
                        sb.Append(dictEntry.Key).Append(": ").Append(dictEntry.Value).Append("\r\n");
                    }    
                }
            }
            else
            {
                sb.Append("No detail exception data.\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Log the message to Log4Net.
        /// </summary>
        /// <param name="logLevel">The severity level of the log.</param>
        /// <param name="includeStackTrace">If the stack trace is to be included in the log.</param>
        /// <param name="message">The message.</param>
        /// <param name="toLog">The arguments to use as the message to log.</param>
        private static void Log(LogLevel logLevel, bool includeStackTrace, string message, params object[] toLog)
        {
            if (!string.IsNullOrEmpty(message))
            {
                string formattedMessage = null;
                try
                {
                    // A null toLog leaves the message unformatted, so literal braces in it stay
                    // intact.
                    formattedMessage = toLog != null
                        ? string.Format(CultureInfo.InvariantCulture, message, toLog)
                        : message;
                }
                catch (FormatException)
                {
                    // A message whose placeholders do not fit the arguments is logged with the
                    // arguments appended, so the entry is not lost.
                    if (toLog != null)
                        formattedMessage = message + " : " + string.Join(", ", toLog);
                }

                // Skips this Log overload and the public level method, so frame 0 is the code that
                // called Logger or Log4NetLoggerFacade.
                StackTrace stackTrace = new StackTrace(2, true);
                Log(logLevel, stackTrace, includeStackTrace, formattedMessage);
            }
        }

        /// <summary>
        /// Log the message to Log4Net.
        /// </summary>
        /// <param name="logLevel">The severity level of the log.</param>
        /// <param name="stackTrace">The existing stack trace to use.</param>
        /// <param name="includeStackTrace">If the stack trace is to be included in the log.</param>
        /// <param name="message">The final formatted string to log.</param>
        [SuppressMessage("Microsoft.Mobility", "CA1502:AvoidExcessiveComplexity", Justification = "This method is responsible to record message related to multiple event.")]
        private static void Log(LogLevel logLevel, StackTrace stackTrace, bool includeStackTrace, string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                LoggingEventData loggingEventData = CreateLoggingEventData(logLevel, message);
                
                // Get the caller's frame, skipping Logger infrastructure.  Which is:
                // Index 0: Log (the given message loged as level)
                // Index 1: Log4netLoggerFacade if the Logger class was called from there (Other indexes above this are not important)
                var stackFrame = stackTrace.GetFrame(0).GetMethod().DeclaringType == typeof(Log4NetLoggerFacade) 
                    ? stackTrace.GetFrame(1) 
                    : stackTrace.GetFrame(0);

                loggingEventData.LocationInfo = CreateLocationInfo(stackFrame);

                if (includeStackTrace)
                    loggingEventData.Properties = CreatePropertiesDictionary(stackTrace);

                // We want to log using the type of the BaseType
                // This should be the caller
                var callingMethodBase = stackFrame.GetMethod();

                // The event goes to a logger named after the caller's type, so log4net filters by
                // caller namespace apply.
                if (callingMethodBase != null && callingMethodBase.DeclaringType != null)
                {
                    var log = LogManager.GetLogger(callingMethodBase.DeclaringType);
                    loggingEventData.LoggerName = log.Logger.Name;
                    log.Logger.Log(new LoggingEvent(loggingEventData));
                }    
            }
        }

        /// <summary>
        /// Create a loggingEventData that contains the Logging Information.
        /// </summary>
        /// <param name="logLevel">The severity level of the log.</param>
        /// <param name="message">The message to log.</param>
        /// <returns>A LoggnigEventData object.</returns>
        private static LoggingEventData CreateLoggingEventData(LogLevel logLevel, string message)
        {
            LoggingEventData loggingEventData = new LoggingEventData
                {
                   TimeStampUtc = DateTime.Now,
                   ThreadName = System.Threading.Thread.CurrentThread.Name,
                   Level = logLevel,
                   Message = message
                };

            return loggingEventData;
        }

        /// <summary>
        /// Create a locationInfo object that contains the information where the Log method was called from.
        /// </summary>
        /// <param name="frame">A Stackframe to get the information from.</param>
        /// <returns>A LocationInfo object.</returns>
        private static LocationInfo CreateLocationInfo(StackFrame frame)
        {
            MethodBase methodBase = frame.GetMethod();
            Type methodBaseType = methodBase.DeclaringType;

            // Line number and file name are 0 and null when no symbols are available.
            var locationInfo = new LocationInfo(methodBaseType != null ? methodBaseType.ToString() : string.Empty, methodBase.ToString(), frame.GetFileName(), frame.GetFileLineNumber().ToString(CultureInfo.InvariantCulture));
            return locationInfo;
        }

        /// <summary>
        /// Create a PropertyDictionary that contains a stacktrace
        /// </summary>
        /// <param name="stackTrace">The existing stack trace to use</param>
        /// <returns>A Properties dictionary</returns>
        private static PropertiesDictionary CreatePropertiesDictionary(StackTrace stackTrace)
        {
            PropertiesDictionary properties = new PropertiesDictionary();
            properties["StackTrace"] = stackTrace;

            return properties;
        }            
    }
}
