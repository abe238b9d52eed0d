using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;

namespace EasyDirect.UI.PH.EventArguments
{
    /// <summary>
    /// Class that extends the EventArgs and encapsulates the progress of an operation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NotifyProgressEventArgs : EventArgs
    {
        private readonly Collection<object> failure;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyProgressEventArgs"/> class.
        /// </summary>
        /// <param name="notifyProgress"><see cref="NotifyProgress"/></param>
        public NotifyProgressEventArgs(NotifyProgress notifyProgress)
        {
            // A null notifyProgress raises EasyDirectException before any field is read.
            ContractChecks.Requires<EasyDirectException>(notifyProgress != null, "notifyProgress is null");

            Operation = notifyProgress.Operation;
            // Failures are wrapped in a new Collection, so this object always exposes a non-null
            // collection.
            failure = new Collection<Object>(notifyProgress.Failures);
            ProgressState = notifyProgress.ProgressState;
        }

        /// <summary>
        /// Gets the operation - <see cref="Operations"/>.
        /// </summary>
        public Operations Operation { get; private set; }

        /// <summary>
        /// Gets the state of the progress - <see cref="ProgressStates"/>
        /// </summary>
        public ProgressStates ProgressState { get; private set; }

        /// <summary>
        /// Gets the failures.
        /// </summary>
        public Collection<object> Failures
        {
            get { return failure; }
        }
    }
}
