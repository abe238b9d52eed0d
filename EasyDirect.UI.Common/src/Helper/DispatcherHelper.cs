using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace EasyDirect.UI.Common.Helper
{
    /// <summary>
    /// This class allows you to run code on the UI thread (GUI thread). It needs to be initialized by calling Initialize from the UI thread.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DispatcherHelper : IDispatcherHelper
    {
        /// <summary>
        ///  Gets the UI Dispatcher.
        /// </summary>
        public static Dispatcher UIDispatcher { get; private set; }

        /// <summary>
        /// Executes the action on the UI thread, immediately if already on it, otherwise asynchronously.
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        public void CheckBeginInvokeOnUI(Action action)
        {
            //Return immediately if no action
            if (action == null)
            {
                // A null action is ignored, and this happens before the initialization check, so
                // it never throws.
                return;
            }

            //Check if the dispatcher is initialized.
            CheckDispatcher();

            //If the current thread is the thread of the Dispatcher object, the code is executed immediately.
            if (UIDispatcher.CheckAccess())
            {
                // On the UI thread the action runs inline and has finished when this method
                // returns.
                action();
                return;
            }

            //For all other threads, the code is executed asynchronously.
            UIDispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// This method is for executing your code asynchronously.
        /// </summary>
        /// <param name="action">The action to be taken when BeginInvoke is called.</param>
        /// <param name="canWait">Set to <c>true</c> to return only after the code has been executed.</param>
        public void BeginInvoke(Action action, bool canWait = false)
        {
            // BeginInvoke and Invoke silently do nothing when Initialize was never called, unlike
            // CheckBeginInvokeOnUI, which throws.
            if (UIDispatcher != null)
            {
                var operation = UIDispatcher.BeginInvoke(action);

                if (canWait)
                {
                    // Blocks the caller until the queued action has run; calling this with canWait
                    // from the UI thread waits on itself.
                    operation.Wait();
                }
            }
        }

        /// <summary>
        /// This method is for executing your code synchronously.
        /// </summary>
        /// <param name="action">The action to be taken when BeginInvoke is called.</param>
        public void Invoke(Action action)
        {
            if (UIDispatcher != null)
            {
                UIDispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Checks whether the dispatcher is initialized.
        /// </summary>
        /// <exception cref="InvalidOperationException">Dispatcher is not initialized.</exception>
        private static void CheckDispatcher()
        {
            if (UIDispatcher == null)
            {
                throw new InvalidOperationException("The DispatcherHelper is not initialized.");
            }
        }

        /// <summary>
        ///  Initializes this helper class. This method needs to be called from the UI thread (GUI thread). Call it from the Initialize method of the App object.
        /// </summary>
        public static void Initialize()
        {
            // Keeps the first dispatcher while its thread is alive; a later call from another
            // thread does not replace it.
            if (UIDispatcher != null && UIDispatcher.Thread.IsAlive)
            {
                return;
            }

            // Captures the dispatcher of the calling thread, which is why the call must come from
            // the UI thread.
            UIDispatcher = Dispatcher.CurrentDispatcher;
        }
    }
}
