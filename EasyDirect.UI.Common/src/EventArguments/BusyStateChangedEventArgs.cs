using System;

namespace EasyDirect.UI.Common.EventArguments
{
    /// <summary>
    /// Event arguments for the "BusyStateChanged" event of the view model base.
    /// </summary>
    public class BusyStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Immutable; holds the busy state as it stood when the event was raised.
        /// </summary>
        private readonly bool isBusy;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusyStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="isBusy">The new busy state.</param>
        public BusyStateChangedEventArgs(bool isBusy)
        {
            this.isBusy = isBusy;
        }

        /// <summary>
        /// Gets the new busy state.
        /// </summary>
        /// <value>The new busy state.</value>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
        }
    }
}
