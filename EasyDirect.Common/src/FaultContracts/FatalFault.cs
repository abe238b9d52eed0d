namespace EasyDirect.Common.FaultContracts
{
    using System;
    using System.Runtime.Serialization;
    using System.Text;
    using Exceptions;
    using SanityChecks;

    /// <summary>
    /// The <see cref="FatalFault"/> is serialized object which will 
    /// transfered to the client when a <see cref="EasyDirectFatalException"/> 
    /// is thrown on the application server.
    /// </summary>
    [DataContract]
    public sealed class FatalFault
    {
        /// <summary>
        /// Gets the value of the inner fault.
        /// </summary>
        /// <value>The inner fault.</value>
        [DataMember]
        public FatalFault InnerFault { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalFault"/> class.
        /// </summary>
        /// <param name="serverException">
        /// The <see cref="EasyDirectFatalException"/> that is to be serialized 
        /// with its main information.
        /// </param>
        public FatalFault(EasyDirect.Common.Exceptions.EasyDirectFatalException serverException)
            : this((Exception)serverException)
        {
            // The chained private constructor already checks this same condition before this body
            // runs, so this check only repeats it for the public signature.
            ContractChecks.Requires<EasyDirectFatalException>(serverException != null, "serverException is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalFault"/> class.
        /// </summary>
        /// <param name="serverException">The server fatal exception that is to be serialized
        /// with its main information.</param>
        private FatalFault(Exception serverException)
        {
            ContractChecks.Requires<EasyDirectFatalException>(serverException != null, "serverException is null");

            // Recurses through the whole InnerException chain, so each nested exception becomes
            // its own nested FatalFault.
            AssignExceptionData(serverException);
        }

        private void AssignExceptionData(Exception exception)
        {
            // Only the type name, message and stack trace text are copied, so the fault can travel
            // to a client that may not know the original exception type.
            this.OriginalExceptionType = exception.GetType().FullName;
            this.Message = exception.Message;
            this.CallStack = exception.StackTrace;

            // The recursion stops at the first exception with no inner exception, which gives the
            // innermost fault.
            if (exception.InnerException != null)
            {
                this.InnerFault = new FatalFault(exception.InnerException);
            }
        }

        /// <summary>
        /// Gets the type of the original exception.
        /// </summary>
        /// <value>The type of the original exception.</value>
        [DataMember]
        public string OriginalExceptionType { get; private set; }

        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <value>The exception message.</value>
        [DataMember]
        public string Message { get; private set; }

        /// <summary>
        /// Gets the exception call stack.
        /// </summary>
        /// <value>The exception call stack.</value>
        [DataMember]
        public string CallStack { get; private set; }

        /// <summary>
        /// Recreates the fault in to a <see cref="EasyDirectFatalException"/>.
        /// </summary>
        /// <returns>A new <see cref="EasyDirectFatalException"/> instance.</returns>
        public EasyDirectFatalException RecreateException()
        {
            // Only the innermost fault is formatted, so messages of the outer exceptions do not
            // appear in the recreated exception.
            return new EasyDirectFatalException(FormatInnermostFault());
        }

        /// <summary>
        /// Formats the innermost fault into a message.
        /// </summary>
        /// <returns>The formatted string.</returns>
        private string FormatInnermostFault()
        {
            // Walks down the InnerFault chain first, so a wrapped error reports its root cause
            // rather than the wrapper.
            if (this.InnerFault != null)
            {
                return this.InnerFault.FormatInnermostFault();
            }

            var sb = new StringBuilder();

            // The CallStack is appended with no separator after the label. It may be null when the
            // exception was never thrown, and Append then adds nothing.
            sb.Append("Fatal exception on application server: ")
              .Append(this.OriginalExceptionType)
              .Append("\r\n\r\n")
              .Append("Server exception message: ")
              .Append(this.Message)
              .Append("\r\n\r\n")
              .Append("Server stacktrace:")
              .Append(this.CallStack);

            return sb.ToString();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="FatalFault"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents the current <see cref="FatalFault"/>.
        /// </returns>
        public override string ToString()
        {
            // Gives the same text as RecreateException, so logging a fault shows the root cause as
            // well.
            return this.FormatInnermostFault();
        }
    }
}
