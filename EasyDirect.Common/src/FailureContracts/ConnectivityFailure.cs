namespace EasyDirect.Common.FailureContracts
{
    using System;
    using System.Runtime.Serialization;
    using FaultContracts;

    /// <summary>
    /// Class that contains all the information about a <see cref="ConnectivityFailureType"/>.
    /// </summary>
    [DataContract]
    public class ConnectivityFailure : IFailure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectivityFailure"/> class.
        /// </summary>
        /// <param name="failureType">Type of the failure.</param>
        /// <param name="computerName">Name of the computer.</param>
        public ConnectivityFailure(ConnectivityFailureType failureType, string computerName)
        {
            // The computer name becomes the Identifier, and FailureFault.ToString lists failures
            // by this value.
            this.FailureType = failureType;
            this.Identifier = computerName;
        }

        /// <summary>
        /// Gets the component identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [DataMember]
        public string Identifier { get; private set; }

        /// <summary>
        /// Gets the type of the failure.
        /// </summary>
        /// <value>The type of the failure.</value>
        [DataMember]
        public ConnectivityFailureType FailureType { get; private set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IFailure other)
        {
            // Two failures are equal only when both the identifier and the failure type match. Any
            // other IFailure implementation compares as not equal.
            ConnectivityFailure otherConnectivityFailure = other as ConnectivityFailure;

            // The identifier comparison is an ordinal string equality, and two null identifiers
            // count as equal.
            return otherConnectivityFailure != null
                && this.Identifier == otherConnectivityFailure.Identifier
                && this.FailureType == otherConnectivityFailure.FailureType;
        }
    }
}
