namespace EasyDirect.Common.FailureContracts
{
    using System;
    using System.Runtime.Serialization;
    using FaultContracts;

    /// <summary>
    /// Class that contains all the information about a <see cref="SyncFailureType"/>.
    /// </summary>
    [DataContract]
    public class SyncFailure : IFailure
    {
        /// <summary>
        /// Gets the type of the failure.
        /// </summary>
        /// <value>The type of the failure.</value>
        [DataMember]
        public SyncFailureType FailureType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncFailure"/> class.
        /// </summary>
        /// <param name="failureType">Type of the failure.</param>
        /// <param name="computerName">Name of the computer.</param>
        public SyncFailure(SyncFailureType failureType, string computerName)
        {
            // The computer name becomes the Identifier. In this class FailureType and Identifier
            // carry DataMember attributes.
            this.FailureType = failureType;
            this.Identifier = computerName;
        }

        #region Implementation of IFailure

        /// <summary>
        /// Gets the component identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [DataMember]
        public string Identifier { get; private set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IFailure other)
        {
            // Equality needs a SyncFailure with the same identifier and failure type. Failures of
            // other kinds are never equal to this one.
            SyncFailure otherSyncFailure = other as SyncFailure;
            return otherSyncFailure != null
                && this.Identifier == otherSyncFailure.Identifier
                && this.FailureType == otherSyncFailure.FailureType;
        }

        #endregion
    }
}
