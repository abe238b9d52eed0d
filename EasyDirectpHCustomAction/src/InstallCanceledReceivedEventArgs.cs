using System;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Used to communicate to the MessageHandler the received event type: Installation cancelled.
    /// </summary>
    public class InstallCanceledReceivedEventArgs : EventArgs
    {
        private bool exceptionHandled;

        /// <summary>
        /// Gets or sets a value indicating whether an exception event has been handled.
        /// </summary>
        public bool ExceptionHandled
        {
            get
            {
                return this.exceptionHandled;
            }

            set
            {
                // OR-assignment makes the flag sticky: once set to true, assigning false leaves it
                // true.
                this.exceptionHandled |= value;
            }
        }
    }   
}
