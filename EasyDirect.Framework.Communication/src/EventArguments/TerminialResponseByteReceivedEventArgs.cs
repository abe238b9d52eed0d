using EasyDirect.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyDirect.Framework.Communication.EventArguments
{
    /// <summary>
    /// Arguments class for event generated when string is recieved from equipment
    /// during continuous reading mode.
    /// </summary>
    public class TerminialResponseByteReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Data that is received as data byte buffer.
        /// </summary>
        public List<byte> ResponseData
        {
            get; set;
        }

        /// <summary>
        /// Recieved data time
        /// </summary>
        public DateTime ReceivedTime
        {
            get; protected set;
        }

        /// <summary>
        /// Contains Easy direct exception if any errors were captured
        /// during data fetching.
        /// </summary>
        public EasyDirectException Exception
        {
            get; set;
        }

        /// <summary>
        /// Creates arguments from received bytes.
        /// </summary>
        /// <param name="response">received bytes</param>
        /// <param name="receivedTime">time of receipt, current time if not given</param>
        public TerminialResponseByteReceivedEventArgs(byte[] response, DateTime? receivedTime = null)
        {
            // A null response throws here, because ToList needs a source sequence.
            ResponseData = response.ToList();
            // Only a missing time falls back to the local current time, so callers can pass the
            // real receipt time.
            ReceivedTime = receivedTime ?? DateTime.Now;
        }

        /// <summary>
        /// Creates arguments for a failed read.
        /// </summary>
        /// <param name="exception">captured error</param>
        public TerminialResponseByteReceivedEventArgs(EasyDirectException exception)
        {
            // ReceivedTime is left at its default here, so it carries no receipt time for a failed
            // read.
            Exception = exception;
            // An empty list rather than null, so listeners can read ResponseData without a null
            // check.
            ResponseData = new List<byte>();
        }
    }
}
