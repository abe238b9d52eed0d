namespace EasyDirect.Common.Exceptions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using FaultContracts;
    using SanityChecks;

    /// <summary>
    /// This exception contains a implementation of <see cref="IFailure"/>, in
    /// order to hold information about the failure that occured.
    /// </summary>
    [Serializable]
    public class FailureException : EasyDirectException, IDeserializationCallback
    {
        #region Private Fields

        /// <summary>
        /// This records whether a non-empty message was given. It is serialized under its own key
        /// so the value survives a round trip.
        /// </summary>
        private readonly bool wasConstructedWithMessage;
        /// <summary>
        /// The list is filled once in the constructor. Callers get only the read-only view from
        /// Failures.
        /// </summary>
        private readonly List<IFailure> failures = new List<IFailure>(); 

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        public FailureException()
            : this(null, new Collection<IFailure>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        public FailureException(string message)
            : this(message, new Collection<IFailure>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="message">A message that describes why this exception was thrown.</param>
        /// <param name="innerException">An inner exception that is to be wrapped.</param>
        public FailureException(string message, Exception innerException)
            : this(message, new Collection<IFailure>(), innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="failure">The failure to be transfered to the client.</param>
        public FailureException(IFailure failure)
            : this(null, failure)
        {
            // The chained constructor has already wrapped the argument in an array, so a null
            // failure reaches the list before this check runs.
            ContractChecks.Requires<EasyDirectFatalException>(failure != null, "failure is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="failures">The failures to be transfered to the client.</param>
        public FailureException(IEnumerable<IFailure> failures)
            : this(null, failures, null)
        {
            // The chained constructor checks the same condition first, so this line only repeats
            // the precondition.
            ContractChecks.Requires<EasyDirectFatalException>(failures != null, "failures is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="failure">The failure.</param>
        public FailureException(string message, IFailure failure)
            : this(message, new[] { failure }, null)
        {
            // A null failure is placed in the array by the chained call before this check can
            // reject it.
            ContractChecks.Requires<EasyDirectFatalException>(failure != null, "failure is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="failure">The failure.</param>
        /// <param name="innerException">The inner exception.</param>
        public FailureException(IFailure failure, Exception innerException)
            : this(innerException == null ? null : innerException.Message, new[] { failure }, innerException)
        {
            // When an inner exception is given, its message becomes this exception's message. A
            // null inner exception leaves the message null.
            ContractChecks.Requires<EasyDirectFatalException>(failure != null, "failure is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="failures">The failures.</param>
        public FailureException(string message, IEnumerable<IFailure> failures)
            : this(message, failures, null)
        {
            // The chained constructor checks the same condition first, so this line only repeats
            // the precondition.
            ContractChecks.Requires<EasyDirectFatalException>(failures != null, "failures is null");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="failures">The failures.</param>
        /// <param name="innerException">The inner exception.</param>
        public FailureException(string message, IEnumerable<IFailure> failures, Exception innerException) :
            base(message, innerException)
        {
            // Every public constructor ends here, so this is the single place where failures are
            // copied in.
            ContractChecks.Requires<EasyDirectFatalException>(failures != null, "failures is null");

            // The failures are copied, so changes the caller makes to its collection afterwards do
            // not affect this exception.
            this.failures.AddRange(failures);
            // An empty string counts as no message. For example, both null and "" give false.
            this.wasConstructedWithMessage = !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureException"/> class.
        /// </summary>
        /// <param name="info">The serialized information for deserialization.</param>
        /// <param name="context">The serialization context.</param>
        protected FailureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractChecks.Requires<EasyDirectFatalException>(info != null, "info is null");

            // This key must match the key written in GetObjectData. The as cast gives null if the
            // stored value has a different type, and OnDeserialization then rejects it.
            this.failures = info.GetValue("fex_failures", typeof(List<IFailure>)) as List<IFailure>;

            // A payload that has no "wasConstructedWithMessage" entry makes GetBoolean throw, so
            // both keys must always be written together.
            this.wasConstructedWithMessage = info.GetBoolean("wasConstructedWithMessage");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <paramref name="info"/> parameter is the 
        /// <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">
        /// The <paramref name="context"/> parameter is the 
        /// <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ContractChecks.Requires<EasyDirectFatalException>(info != null, "info is null");
            // The base data must be written first so that the base serialization constructor can
            // read it back.
            base.GetObjectData(info, context);
            // Key names here and in the serialization constructor must stay identical, or
            // deserialization fails.
            info.AddValue("fex_failures", this.failures);
            info.AddValue("wasConstructedWithMessage", this.wasConstructedWithMessage);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the read only list of failures for this exception.
        /// </summary>
        /// <value>The failures.</value>
        public ReadOnlyCollection<IFailure> Failures
        {
            // This is a read-only wrapper around the live list rather than a copy.
            get { return this.failures.AsReadOnly(); }
        }

        #endregion

        #region Implementation of IDeserializationCallback

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">
        /// The object that initiated the callback. The functionality for this parameter 
        /// is not currently implemented.
        /// </param>
        public void OnDeserialization(object sender)
        {
            // An exception built with no failures, for example by the parameterless constructor,
            // holds an empty list, which is accepted here. Only a missing list is rejected.
            if (this.failures == null)
            {
                throw new SerializationException("The failures that are stored in the current instance cannot be null.");
            }
        } 
        #endregion
    }
}
