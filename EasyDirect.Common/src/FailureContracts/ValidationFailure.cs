namespace EasyDirect.Common.FailureContracts
{
    using System;
    using System.Runtime.Serialization;
    using FaultContracts;

    /// <summary>
    /// Class that contains all the information about a <see cref="ValidationFailureType"/>.
    /// </summary>
    [DataContract]
    public class ValidationFailure : IFailure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFailure"/> class.
        /// </summary>
        /// <param name="failureType">Type of the failure.</param>
        /// <param name="computerName">Name of the computer.</param>
        public ValidationFailure(ValidationFailureType failureType, string computerName)
        {
            // The computer name becomes the Identifier, and failures are compared and listed by
            // this value.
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
        public ValidationFailureType FailureType { get; private set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IFailure other)
        {
            // Equality needs a ValidationFailure with the same identifier and failure type.
            ValidationFailure otherValidationFailure = other as ValidationFailure;

            return otherValidationFailure != null
                && this.Identifier == otherValidationFailure.Identifier
                && this.FailureType == otherValidationFailure.FailureType;
        }
    }
}
