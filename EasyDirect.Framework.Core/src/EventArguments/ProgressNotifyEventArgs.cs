using System;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.Enums;

namespace EasyDirect.Framework.Core.EventArguments
{
    /// <seealso cref="System.EventArgs" />
    public class ProgressNotifyEventArgs : EventArgs
    {
        /// <summary>
        /// The failure is optional and is null when the operation reported no failure.
        /// </summary>
        private readonly IFailure failure;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressNotifyEventArgs"/> class.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="progressState">State of the progress.</param>
        /// <param name="failure">The failure.</param>
        public ProgressNotifyEventArgs(Operations operation, ProgressStates progressState, IFailure failure = null)
        {
            Operation = operation;
            this.failure = failure;
            ProgressState = progressState;
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public Operations Operation { get; private set; }

        /// <summary>
        /// Gets the state of the progress.
        /// </summary>
        /// <value>
        /// The state of the progress.
        /// </value>
        public ProgressStates ProgressState { get; private set; }

        /// <summary>
        /// Gets the failure.
        /// </summary>
        /// <value>
        /// The failure.
        /// </value>
        public IFailure Failure
        {
            get { return failure; }
        }
    }
}
