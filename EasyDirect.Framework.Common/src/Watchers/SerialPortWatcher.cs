namespace EasyDirect.Framework.Common.Watchers
{
    #region References

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Management;

    #endregion References

    /// <summary>
    /// SerialPort Watcher class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class SerialPortWatcher : IInterfaceWatcher
    {
        #region Event

        /// <summary>
        /// Gets called when a event happened in
        /// the search for an new serialport
        /// </summary>
        public event EventArrivedEventHandler EventArrived;

        #endregion Event

        #region Private members

        /// <summary>
        /// Event watcher
        /// </summary>
        private ManagementEventWatcher registryWatcher;

        /// <summary>
        /// flag to check if the watcher has been started or not
        /// </summary>
        private bool isWatcherStarted;

        /// <summary>
        /// Flag to check disposed status of object
        /// </summary>
        private bool disposed;

        #endregion Private members

        #region Interface members

        /// <summary>
        /// Gets a value indicating whether watched subsequent events
        /// </summary>
        public bool IsWatcherStarted
        {
            get
            {
                return isWatcherStarted;
            }
        }

        #endregion Interface members

        #region Internal Methods

        /// <summary>
        /// Raises the event arrived event.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">
        /// An <see cref="EventArrivedEventArgs"/> instance, obtained
        /// by handling the event.
        /// </param>
        private void RaiseEventArrived(object sender, EventArrivedEventArgs e)
        {
            // The event is read twice, so a handler removed on another thread between the check
            // and the call can make this throw.
            if (this.EventArrived != null)
            {
                this.EventArrived(sender, e);
            }
        }

        #endregion Internal Methods

        #region IInterfaceWatcher Implementation

        /// <summary>
        /// Watch the SerialPort connections
        /// </summary>
        public void StartWatcher()
        {
            // The registry hive lives in root\default, not root\CIMV2, so RegistryKeyChangeEvent
            // is only available in this namespace.
            ManagementScope scope = new ManagementScope(@"\\.\root\default");
            // Doubled backslashes are needed because WQL string literals escape backslash, so each
            // path separator reaches WMI as a single backslash.
            WqlEventQuery query = new WqlEventQuery("SELECT * FROM RegistryKeyChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE'AND KeyPath = 'HARDWARE\\\\DEVICEMAP\\\\SERIALCOMM'");

            registryWatcher = new ManagementEventWatcher(scope, query);
            // The handler is attached before Start so no event raised right after the subscription
            // begins is lost.
            registryWatcher.EventArrived += new EventArrivedEventHandler(RaiseEventArrived);

            try
            {
                // Start fails with ManagementException or UnauthorizedAccessException when WMI or
                // registry access is unavailable; both leave the watcher not started instead of
                // throwing.
                registryWatcher.Start();
                isWatcherStarted = true;
            }
            catch (ManagementException)
            {
                // A new delegate over the same method and target compares equal, so this removal
                // detaches the handler added above.
                registryWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                isWatcherStarted = false;
            }
            catch (UnauthorizedAccessException)
            {
                registryWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                isWatcherStarted = false;
            }
        }

        /// <summary>
        /// Stop watching
        /// </summary>
        public void StopWatcher()
        {
            if (registryWatcher != null)
            {
                // Stop is only called when Start succeeded; on a failed start the handler is
                // already detached.
                if (isWatcherStarted)
                {
                    registryWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                    registryWatcher.Stop();
                }

                // The watcher is disposed even when it never started, so a later StartWatcher call
                // always creates a fresh instance.
                registryWatcher.Dispose();
            }

            isWatcherStarted = false;
        }

        #endregion IInterfaceWatcher Implementation

        #region IDisposable Implementation

        /// <summary>
        /// Method to dispose watcher object
        /// </summary>
        /// <param name="disposing">Flag to check disposed status</param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!disposed)
            {
                if (disposing)
                {
                    if (registryWatcher != null)
                    {
                        registryWatcher.Dispose();
                    }
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Public method to dispose watcher object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Implementation
    }
}
