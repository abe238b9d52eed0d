/*
 * Relays unhandled exceptions from the application's dispatcher to the subscribers of
 * UnhandledException, then ends the process with the general error exit code. The custom event
 * accessors hook Application.Current.DispatcherUnhandledException when the first subscriber
 * arrives and unhook it when the last one leaves. With no subscribers, the collector does nothing.
 * Subscribing, unsubscribing and raising the event all share LockObject.
 */
using System.Threading;
using System.Windows;
using System.Security.Permissions;
using System;
using System.Windows.Threading;


namespace EasyDirect.UI.Controls.Exception
{
    /// <summary>
    /// Collects unhandled dispatcher exceptions, passes them to the subscribers of UnhandledException and then ends the application.
    /// </summary>
    public sealed class UnhandledExceptionCollector
    {
        private static readonly Object LockObject = new Object(); 
        
        /// <summary>
        /// Combined delegate of all subscribers; its getter is public, and its value is kept by the
        /// event accessors.
        /// </summary>
        public static EventHandler<CommonUnhandledExceptionEventArgs> UnhandledExceptionHandler { get; private set; }

        public static event EventHandler<CommonUnhandledExceptionEventArgs> UnhandledException
        {
            add
            {
                lock (LockObject)
                {
                    UnhandledExceptionHandler  = (EventHandler<CommonUnhandledExceptionEventArgs>)Delegate.Combine(UnhandledExceptionHandler , value);
                    // Equal only when the list was empty before this add, because a combination of
                    // two or more delegates never equals one of them.
                    if (UnhandledExceptionHandler  == value)
                    {
                        // Application.Current must exist when the first handler is added.
                        Application.Current.DispatcherUnhandledException += DispatcherUnhandledException;
                    }
                }
            }
            remove
            {
                lock (LockObject)
                {
                    // True when value is the only remaining subscriber, so this removal empties
                    // the list.
                    if (UnhandledExceptionHandler  == value)
                    {
                        Application.Current.DispatcherUnhandledException -= DispatcherUnhandledException;
                    }
                    if (UnhandledExceptionHandler  != null)
                    {
                        UnhandledExceptionHandler = (EventHandler<CommonUnhandledExceptionEventArgs>)Delegate.Remove(UnhandledExceptionHandler , value);
                    }
                }
            }
        }

        private static void DispatcherUnhandledException(Object sender, DispatcherUnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            HandleException(unhandledExceptionEventArgs.Exception, false);
        }

        private static void HandleException(Object exception, Boolean isTerminating)
        {
            // Thread interruption and thread abort are passed over without notifying subscribers
            // or exiting.
            if (exception is ThreadInterruptedException || exception is ThreadAbortException)
            {
                return;
            }

            try
            {
                lock (LockObject)
                {
                    if (UnhandledExceptionHandler != null)
                    {
                        UnhandledExceptionHandler(null, new CommonUnhandledExceptionEventArgs(exception));
                    }
                }
            }
            finally
            {
                // Runs even if a subscriber throws; every call from the dispatcher passes false,
                // so each dispatcher exception ends the process with exit code 1.
                if (!isTerminating)
                {
                    System.Environment.Exit(ExitCode.GeneralError);
                }
            }
        }
    }
}
