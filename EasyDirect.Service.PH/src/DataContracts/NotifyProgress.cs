using EasyDirect.Common.FaultContracts;
using EasyDirect.Framework.Common.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EasyDirect.Service.PH.DataContracts
{
    /// <summary>
    /// Responsible to notify the progress of the operation
    /// </summary>
    [DataContract]
    public class NotifyProgress
    {
        private IFailure[] failures;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyProgress"/> class.
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="progressState"></param>
        /// <param name="failure"></param>
        public NotifyProgress(Operations operation, ProgressStates progressState, IFailure failure)
        {
            // A null failure becomes an empty array, so Failures is never null and holds at most
            // one entry.
            this.failures = failure == null ? new IFailure[] { } : new IFailure[] { failure };
            this.Operation = operation;
            this.ProgressState = progressState;
        }

        /// <summary>
        /// Private setters keep the progress values fixed after construction, while still letting
        /// the data contract serializer set them.
        /// </summary>
        [DataMember]
        public Operations Operation { get; private set; }

        [DataMember]
        public ProgressStates ProgressState { get; private set; }

        [DataMember]
        public IEnumerable<IFailure> Failures
        {
            get
            {
                return this.failures;
            }

            private set
            {
                this.failures = value == null ? new IFailure[] { } : new List<IFailure>(value).ToArray();
            }
        }
    }
}
