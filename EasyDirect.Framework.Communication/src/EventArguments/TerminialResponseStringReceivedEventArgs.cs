using EasyDirect.Common.Exceptions;
using System;

namespace EasyDirect.Framework.Communication.EventArguments
{
    /// <summary>
    /// Arguments class for event generated when string is recieved from equipment
    /// during continuous reading mode.
    /// </summary>
    public class TerminialResponseStringReceivedEventArgs : EventArgs
    {
       /// <summary>
       /// Data that is received
       /// </summary>
        public string ResponseData
        {
            get;
            set;
        }

        /// <summary>
        /// Received data time
        /// </summary>
        public DateTime ReceivedTime
        {
            get;
            protected set;
        }

        /// <summary>
        /// Contains Easy direct exception if any errors were captured
        /// during data fetching.
        /// </summary>
        public EasyDirectException Exception
        {
            get;
            set;
        }

        /// <summary>
        /// Creates arguments from received text.
        /// </summary>
        /// <param name="response">received text</param>
        /// <param name="receivedTime">time of receipt, current time if not given</param>
        public TerminialResponseStringReceivedEventArgs(string response, DateTime? receivedTime = null)
        {
            // The text is stored as given, so a null response stays null.
            ResponseData = response;
            // Only a missing time falls back to the local current time.
            ReceivedTime = receivedTime ?? DateTime.Now;
        }

        /// <summary>
        /// Creates arguments for a failed read.
        /// </summary>
        /// <param name="exception">captured error</param>
        public TerminialResponseStringReceivedEventArgs(EasyDirectException exception)
        {
            // ReceivedTime stays at its default on a failed read.
            Exception = exception;
            // Empty text rather than null, so listeners can read ResponseData without a null
            // check.
            ResponseData = string.Empty;
        }
    }
}
