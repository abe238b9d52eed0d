using log4net.Core;
using log4net.Layout;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Util = log4net.Util;
using log4net.Util;
using System.IO;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Exceptions;
using System.Reflection;
using System.Globalization;

namespace EasyDirect.Common.Logging
{
    /// <summary>
    /// Derived Layout class from log4net
    /// </summary>
    public class SimpleLayout : LayoutSkeleton
    {
        /// <summary>
        /// The colon before milliseconds is part of the format, and a six-digit sequence number is
        /// appended after it.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:fff";        
        private const string Delimiter = ";";
        /// <summary>
        /// <seealso cref="LoggingEvent"/> Id - included in each log to allow users to correlate logs.
        /// </summary>
        private static long sId;        
        /// <summary>
        /// Used to set the buffer capacity when StringBuilder resets.
        /// </summary>
        protected const int BufferSize = 256;
        /// <summary>
        /// Will cause StringBuilder to reset if and when it exceeds
        /// this maximum size.
        /// </summary>
        /// <remarks>
        /// This prevents allocating huge blocks of memory for a
        /// very large exception where the StringBuilder would rarely
        /// use the buffer again.
        /// </remarks>
        protected const int MaxCapacity = 1024;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleLayout"/> class.
        /// </summary>
        public SimpleLayout() { }
        #endregion


        #region Properties
        /// <summary>
        /// Header text for the log
        /// </summary>
        public override string Header
        {
            get
            {
                // Reset Id to 1 per session
                sId = 1;

                var assembly = Assembly.GetEntryAssembly();
                var applicationName = assembly == null ? "<Unknown>" : assembly.GetName().FullName;

                // Resetting then post-incrementing gives the header id 000001 and the first event
                // id 000002.
                var launchDateTime = $"{DateTime.Now.ToString(DateTimeFormat, CultureInfo.InvariantCulture)}{":"}{string.Format(CultureInfo.InvariantCulture, "{0:D6}", sId++)}";

                var header = "!==================================================================================================================================================!";
                header += SystemInfo.NewLine + applicationName + " Launched at " + launchDateTime + SystemInfo.NewLine;
                header += "!==================================================================================================================================================!" + SystemInfo.NewLine;

                return header;
            }
        }

        /// <summary>
        /// Footer text for the log
        /// </summary>
        public override string Footer
        {
            get
            {
                // Reset Id to 1 per session
                sId = 1;

                var assembly = Assembly.GetEntryAssembly();
                var applicationName = assembly == null ? "<Unknown>" : assembly.GetName().FullName;

                // The footer resets the counter too, so it always shows 000001.
                var closeDateTime = $"{DateTime.Now.ToString(DateTimeFormat, CultureInfo.InvariantCulture)}{":"}{string.Format(CultureInfo.InvariantCulture, "{0:D6}", sId++)}";

                var footer = "!==================================================================================================================================================!";
                footer += SystemInfo.NewLine + applicationName + " Closed at " + closeDateTime + SystemInfo.NewLine;
                footer += "!==================================================================================================================================================!" + SystemInfo.NewLine;

                return footer;
            }
        }

        /// <summary>
        /// The conversion pattern is closely related to the conversion
        /// pattern of the printf function in C.
        /// </summary>
        /// <remarks>
        /// <para>
        /// A <see cref="PatternLayout"/> or derived layout, uses the conversion pattern to format
        /// the log event into a string.
        /// </para>
        /// <para>
        /// The conversion pattern is a string similar to a format string for printing.
        /// The conversion pattern specifies a set of conversion specifiers each preceded
        /// by a percent sign '%' and followed by the pattern to apply.
        /// </para>
        /// </remarks>
        public string ConversionPattern { get; set; }

        #endregion
        #region Public Methods        
        /// <summary>
        /// Activation options.
        /// This methods does absolutely nothing.
        /// </summary>
        public override void ActivateOptions() { }

        #endregion
        #region LayoutSkeleton Overrides

        /// <summary>
        /// The SimpleLayout handles exceptions
        /// </summary>
        /// <returns><c>False</c></returns>
        public override bool IgnoresException
        {
            get { return false; }
        }

        /// <summary>
        /// Format pattern for Logfile ex : 2015-09-11 02:55:38:000:000001
        /// </summary>
        /// <param name="writer"><see cref="TextWriter"/> that will receive the formatted result.</param>
        /// <param name="loggingEvent">
        /// <see cref="LoggingEvent"/> that will be formatted.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method is as simple as it can be.")]
        public override void Format(TextWriter writer, LoggingEvent loggingEvent)
        {
            ContractChecks.Requires<EasyDirectFatalException>(writer != null, "writer is null");
            ContractChecks.Requires<EasyDirectFatalException>(loggingEvent != null, "loggingEvent is null");

            // A builder grown past 1024 chars by a big event is replaced with a 256 char one;
            // otherwise it is reused by clearing its length.
            if (builder.Capacity > MaxCapacity)
                builder = new StringBuilder(BufferSize);
            else
                builder.Length = 0;

            // An event wrapping another event is unwrapped so the inner event's details are
            // printed.
            if (loggingEvent.MessageObject is LoggingEvent)
                loggingEvent = loggingEvent.MessageObject as LoggingEvent;

            // Exception information
            string exceptionString = loggingEvent.GetExceptionString();

            // sId is static and incremented without locking, so concurrent layouts may repeat ids.
            string logTimeStamp = $"{loggingEvent.TimeStamp.ToString(DateTimeFormat, CultureInfo.InvariantCulture)}{":"}{string.Format(CultureInfo.InvariantCulture, "{0:D6}", sId++)}";

            builder.Append("--------------------------------------------------------------------------------------------------------------------------------------------------" + SystemInfo.NewLine)
                .Append("Logged On : " + logTimeStamp)
                .Append(SystemInfo.NewLine)
                .Append("Thread: " + loggingEvent.ThreadName)
                .Append(SystemInfo.NewLine)
                .Append("User Name : " + loggingEvent.UserName)
                .Append(SystemInfo.NewLine)
                .Append("Message : " + loggingEvent.RenderedMessage)
                .Append(SystemInfo.NewLine)
                .Append("Severity Level : " + loggingEvent.Level)
                .Append(SystemInfo.NewLine)
                .Append("Class/Method Name : " + loggingEvent.LocationInformation.ClassName + "." + loggingEvent.LocationInformation.MethodName)
                .Append(SystemInfo.NewLine)
                .Append("Line Number : " + loggingEvent.LocationInformation.LineNumber)
                .Append(SystemInfo.NewLine)
                .Append("File Name: " + RemoveWhiteSpace(loggingEvent.LocationInformation.FileName))
                .Append(SystemInfo.NewLine)
                .Append(loggingEvent.GetProperties().Contains("StackTrace") ? "Stack Trace: " + SystemInfo.NewLine + "------------" + SystemInfo.NewLine + loggingEvent.GetProperties()["StackTrace"] : string.Empty);

            if (!string.IsNullOrEmpty(exceptionString))
            {
                builder.Append(SystemInfo.NewLine)
                    .Append("Exception information: " + SystemInfo.NewLine + "----------------------" + SystemInfo.NewLine)
                    .Append(exceptionString);
            }
            
            writer.Write(builder.ToString());
        }

        /// <summary>
        /// Internal method to remove whitespace.
        /// </summary>
        /// <param name="temp">String to clean.</param>
        /// <returns>The cleaned string.</returns>
        private static string RemoveWhiteSpace(string temp)
        {
            var reStr = new StringBuilder(temp);
            // Semicolons, the delimiter, become slashes and line breaks or tabs become double
            // slashes, keeping the file name on one line.
            reStr.Replace(Delimiter, "/");
            reStr.Replace("\n", "//");
            reStr.Replace("\r", "//");
            reStr.Replace("\t", "//");
            return reStr.ToString();
        }
        #endregion        
        #region Private Members
        /// <summary>
        /// <see cref="StringBuilder"/> used to construct the message.
        /// </summary>
        private StringBuilder builder = new StringBuilder(BufferSize);
        #endregion
    }
}
