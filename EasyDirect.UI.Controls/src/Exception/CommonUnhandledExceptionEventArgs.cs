using System;

namespace EasyDirect.UI.Controls.Exception
{
    /// <summary>
    /// Provides information about the event that is being raised. This event fires when UnhandledExceptionCollector detects an unhandled exception.
    /// </summary>
    public sealed class CommonUnhandledExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Held as object because the unhandled value is not guaranteed to be an Exception.
        /// </summary>
        private readonly object exception;
    
        /// <summary>
        /// Creates an instance of CommonUnhandledExceptionEventArgs.
        /// </summary>
        /// <param name="exception" type="System.Object">
        /// <para> An object that represents the unhandled exception. </para>
        /// </param>
        public CommonUnhandledExceptionEventArgs( object exception )
        {
            this.exception = exception;        
        }

        /// <summary>
        /// An object that represents the unhandled exception.
        /// </summary>
        /// <value>An object that represents the unhandled exception.</value>
        public object ExceptionObject
        {
            get
            {
                return exception;
            }
        }
    }
}
