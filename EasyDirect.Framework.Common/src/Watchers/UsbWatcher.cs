namespace EasyDirect.Framework.Common.Watchers
{
    #region References

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Management;

    #endregion References

    /// <summary>
    /// Usb watcher class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class UsbWatcher : IInterfaceWatcher
    {
        #region Event

        /// <summary>
        /// Gets called when a event happened in
        /// the search for an new USB device
        /// </summary>
        public event EventArrivedEventHandler EventArrived;

        #endregion Event

        #region Private members

        /// <summary>
        /// Event watcher
        /// </summary>
        private ManagementEventWatcher managementEventWatcherWatcher = null;

        /// <summary>
        /// flag to check if the watcher has been started or not
        /// </summary>
        private bool isWatcherStarted = false;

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
            if (EventArrived != null)
            {
                EventArrived(sender, e);
            }
        }

        #endregion Internal Methods

        #region IInterfaceWatcher Members

        /// <summary>
        /// Watch the usb connections
        /// </summary>
        public void StartWatcher()
        {
            // WMI exists only on Windows; elsewhere System.Management throws
            // NotImplementedException, so the watcher stays stopped as when WMI refuses access.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                isWatcherStarted = false;
                return;
            }

            // Win32_USBControllerDevice instances live in root\CIMV2.
            ManagementScope scope = new ManagementScope("root\\CIMV2");
            WqlEventQuery query = new WqlEventQuery();

            // __InstanceOperationEvent covers creation, deletion and modification, so both plug-in
            // and removal raise EventArrived.
            query.EventClassName = "__InstanceOperationEvent";
            // WMI polls for instance changes once a second; a device plugged and removed within
            // that second may not be reported.
            query.WithinInterval = new TimeSpan(0, 0, 1);
            // ISA matches the class and its subclasses; WMI class names are not case sensitive.
            query.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";

            managementEventWatcherWatcher = new ManagementEventWatcher(scope, query);
            managementEventWatcherWatcher.EventArrived += new EventArrivedEventHandler(RaiseEventArrived);
            try
            {
                // Failure to start, for lack of WMI access or rights, is swallowed and only
                // reflected by IsWatcherStarted being false.
                managementEventWatcherWatcher.Start();
                isWatcherStarted = true;
            }
            catch (ManagementException)
            {
                // The removal matches the delegate added before Start, leaving no handler on a
                // watcher that never ran.
                managementEventWatcherWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                isWatcherStarted = false;
            }
            catch (UnauthorizedAccessException)
            {
                managementEventWatcherWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                isWatcherStarted = false;
            }
        }

        /// <summary>
        /// Stop watching
        /// </summary>
        public void StopWatcher()
        {
            if (managementEventWatcherWatcher != null)
            {
                // Stop is skipped for a watcher that failed to start, since its handler is already
                // gone.
                if (isWatcherStarted)
                {
                    managementEventWatcherWatcher.EventArrived -= new EventArrivedEventHandler(RaiseEventArrived);
                    managementEventWatcherWatcher.Stop();
                }

                // Disposing here as well as in Dispose is harmless, as the disposed flag guards
                // only this class and Dispose on the watcher can be repeated.
                managementEventWatcherWatcher.Dispose();
            }

            isWatcherStarted = false;
        }

        #endregion IInterfaceWatcher Members

        #region IDisposable Implementation

        /// <summary>
        /// Method to dispose watcher object
        /// </summary>
        /// <param name="disposing">Flag to check disposed status</param>
        private void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call a no-op.
            if (!disposed)
            {
                if (disposing)
                {
                    if (managementEventWatcherWatcher != null)
                    {
                        managementEventWatcherWatcher.Dispose();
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
