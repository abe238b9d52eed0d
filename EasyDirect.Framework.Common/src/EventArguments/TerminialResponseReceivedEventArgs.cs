namespace EasyDirect.Framework.Common.EventArguments
{
    using System;
    using EasyDirect.Common.Exceptions;

    /// <summary>
    /// Terminal Response Received EventArgs implementation class
    /// </summary>
    public class TerminialResponseReceivedEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Constructor to initialize instance members for a valid response.
        /// </summary>
        public TerminialResponseReceivedEventArgs(string response, DateTime? receivedTime = null)
        {
            this.ResponseData = response;
            // A caller that passes no time gets the moment the arguments were created, not when
            // the data arrived.
            this.ReceivedTime = receivedTime ?? DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminialResponseReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="exception">Exception to be saved</param>
        public TerminialResponseReceivedEventArgs(EasyDirectException exception)
        {
            // On the error path ReceivedTime is left at DateTime.MinValue and ResponseData is
            // empty rather than null.
            this.Exception = exception;
            this.ResponseData = string.Empty;
        }

        #endregion Constructor

        #region Operations

        /// <summary>
        /// Gets or sets the response data of the instrument.
        /// </summary>
        public string ResponseData { get; set; }

        /// <summary>
        /// Gets the time when the response data is received.
        /// </summary>
        public DateTime ReceivedTime { get; protected set; }

        /// <summary>
        /// Gets or sets the exception
        /// </summary>
        public EasyDirectException Exception { get; set; }

        #endregion
    }
}
