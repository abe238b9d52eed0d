namespace EasyDirect.Common.FailureContracts
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Exceptions;
    using FaultContracts;
    using SanityChecks;

    /// <summary>
    /// <para>
    /// The <see cref="FailureFault"/> is serialized object which will 
    /// be transfered to the client when a <see cref="FailureException"/> 
    /// is thrown on the application server.
    /// </para>
    /// <para>
    /// The collection of failures that is part of the <see cref="FailureException"/> is split into
    /// lists of each type that is stored in this fault.
    /// </para>
    /// </summary>
    [DataContract]
    public sealed class FailureFault
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FailureFault"/> class.
        /// </summary>
        /// <param name="failureException">The failure exception that contains the failure(s) to be serialized.</param>
        public FailureFault(FailureException failureException)
        {
            // These checks reject exceptions that have no failures, which matches the rule
            // enforced in FailureException.OnDeserialization.
            ContractChecks.Requires<EasyDirectFatalException>(failureException != null, "failureException is null");
            ContractChecks.Requires<EasyDirectFatalException>(failureException.Failures != null, "failureException.Failures is null");
            ContractChecks.Requires<EasyDirectFatalException>(failureException.Failures.Count > 0, "Failure exception does not at least contain one failure.");

            // The filter matches the exact type, so a subclass of any failure class is silently
            // left out of every list.
            this.ConnectivityFailures = failureException.Failures.Where(f => f.GetType() == typeof(ConnectivityFailure)).Cast<ConnectivityFailure>().ToList();
            this.ValidationFailures = failureException.Failures.Where(f => f.GetType() == typeof(ValidationFailure)).Cast<ValidationFailure>().ToList();
            this.UpdateFailures = failureException.Failures.Where(f => f.GetType() == typeof(UpdateFailure)).Cast<UpdateFailure>().ToList();
            this.SyncFailures = failureException.Failures.Where(f => f.GetType() == typeof(SyncFailure)).Cast<SyncFailure>().ToList();
        }

        /// <summary>
        /// Gets the connectivity failure.
        /// </summary>
        /// <value>The connectivity failure.</value>
        [DataMember]
        public List<ConnectivityFailure> ConnectivityFailures { get; set; }

        /// <summary>
        /// Gets the validation failure.
        /// </summary>
        /// <value>The validation failure.</value>
        [DataMember]
        public List<ValidationFailure> ValidationFailures { get; set; }

        /// <summary>
        /// Gets the update failure.
        /// </summary>
        /// <value>The update failure.</value>
        [DataMember]
        public List<UpdateFailure> UpdateFailures { get; set; }

        /// <summary>
        /// Gets the sync failure.
        /// </summary>
        /// <value>The sync failure.</value>
        [DataMember]
        public List<SyncFailure> SyncFailures { get; set; }

        /// <summary>
        /// Gets all failures.
        /// </summary>
        /// <value>All failures.</value>
        public IEnumerable<IFailure> Failures
        {
            get
            {
                // The order is fixed as connectivity, validation, update, then sync, whatever
                // order the failures were added in. The lists must be non-null, or enumeration
                // throws.
                return this.ConnectivityFailures
                    .AsEnumerable<IFailure>()
                    .Concat(this.ValidationFailures)
                    .Concat(this.UpdateFailures)
                    .Concat(this.SyncFailures);
            }
        }

        /// <summary>
        /// Formats all failures.
        /// </summary>
        /// <returns>The formatted string.</returns>
        public override string ToString()
        {
            // Lists only identifiers, one per line. For example, two failures from "PC1" give
            // "PC1\r\nPC1\r\n", and the failure types are not shown.
            return Failures.Aggregate(string.Empty, (errorMessage, failure) => errorMessage + failure.Identifier + System.Environment.NewLine);
        }
    }
}
