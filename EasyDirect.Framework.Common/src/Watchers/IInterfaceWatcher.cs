namespace EasyDirect.Framework.Common.Watchers
{
    #region References

    using System;
    using System.Management;

    #endregion References

    /// <summary>
    /// Interface for watchers class.
    /// </summary>
    public interface IInterfaceWatcher : IDisposable
    {
        /// <summary>
        /// Starts the watcher.
        /// </summary>
        void StartWatcher();

        /// <summary>
        /// Stops the watcher.
        /// </summary>
        void StopWatcher();

        /// <summary>
        /// Event to be triggered on any usb operations.
        /// </summary>
        event EventArrivedEventHandler EventArrived;
    }
}
