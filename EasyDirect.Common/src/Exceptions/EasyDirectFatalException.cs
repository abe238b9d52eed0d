namespace EasyDirect.Common.Exceptions
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using SanityChecks;

    /// <summary>
    /// The <see cref="EasyDirectFatalException"/> is serialized and transfered to the client
    /// when thrown.
    /// </summary>
    [Serializable]
    public class EasyDirectFatalException : EasyDirectException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectFatalException"/> class.
        /// </summary>
        public EasyDirectFatalException()
            : base(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectFatalException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        public EasyDirectFatalException(string message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectFatalException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        /// <param name="args">The formatting arguments.</param>
        public EasyDirectFatalException(string message, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, message, args), null)
        {
            // string.Format runs in the base call before these checks, so a null message throws
            // ArgumentNullException from Format before the contract check is reached.
            ContractChecks.Requires<EasyDirectFatalException>(args != null, "Args is null");
            // A call with only a message binds to the single-string constructor, so formatting
            // happens only when arguments are passed.
            ContractChecks.Requires<EasyDirectFatalException>(message != null, "message is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectFatalException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        /// <param name="innerException">An inner exception that is to be wrapped.</param>
        public EasyDirectFatalException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectFatalException"/> class.
        /// </summary>
        /// <param name="info">The serialized information for deserialization.</param>
        /// <param name="context">The serialization context.</param>
        protected EasyDirectFatalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
