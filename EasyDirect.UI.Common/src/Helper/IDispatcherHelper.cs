using System;

namespace EasyDirect.UI.Common.Helper
{
    /// <summary>
    /// Defines the operations for running code on the UI thread.
    /// </summary>
    public interface IDispatcherHelper
    {
        /// <summary>
        /// Executes the action on the UI thread, immediately if already on it, otherwise asynchronously.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        void CheckBeginInvokeOnUI(Action action);

        /// <summary>
        /// Executes the action asynchronously on the UI thread.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        /// <param name="canWait">Set to <c>true</c> to return only after the code has been executed.</param>
        void BeginInvoke(Action action, bool canWait = false);

        /// <summary>
        /// Executes the action synchronously on the UI thread.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        void Invoke(Action action);
    }
}
