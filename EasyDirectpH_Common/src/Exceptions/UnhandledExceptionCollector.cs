using System;
using System.Threading;

using EasyDirect.UI.Controls.Exception;

namespace EasyDirectpH_Common.Exceptions
{
	/// <summary>
	/// Provides event arguments for the
	/// <see cref="UnhandledExceptionCollector.UnhandledException"/> event.
	/// </summary>
	public sealed class CommonUnhandledExceptionEventArgs : EventArgs
	{
		/// <summary>
		/// Typed as object rather than Exception because AppDomain.UnhandledException can deliver
		/// objects that do not derive from Exception.
		/// </summary>
		object exception;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommonUnhandledExceptionEventArgs"/> class
		/// with the
		/// <see cref="CommonUnhandledExceptionEventArgs.ExceptionObject">unhandled exception</see>.
		/// </summary>
		/// <param name="exception">Value for 
		/// <see cref="CommonUnhandledExceptionEventArgs.ExceptionObject"/>.</param>
		public CommonUnhandledExceptionEventArgs(object exception)
		{
			this.exception = exception;
		}

		/// <summary>
		/// The unhandled exception.
		/// </summary>
		public object ExceptionObject
		{
			get
			{
				return exception;
			}
		}
	}

	/// <summary>
	/// Utility class for collecting unhandled exceptions and passing them to the 
	/// <see cref="UnhandledException"/> event.
	/// </summary>
	public class UnhandledExceptionCollector
	{
		/// <summary>
		/// Guards the handler delegate for subscribing, unsubscribing and dispatching, so the
		/// AppDomain hook is attached exactly once.
		/// </summary>
		static readonly object lockObject = new object();

		/// <summary>
		/// Stores the exception handler used to handle unhandled exceptions
		/// at the application level.
		/// </summary>
		public static EventHandler<CommonUnhandledExceptionEventArgs> UnhandledExceptionHandler { get; private set; }

		/// <summary>
		/// Event that is fired when an unhandled exception occurs
		/// in managed code.
		/// </summary>
		public static event EventHandler<CommonUnhandledExceptionEventArgs> UnhandledException 
		{ 
			add
			{	
				lock(lockObject)
				{
					UnhandledExceptionHandler += value;
					// True only when the delegate was empty before this add, so the AppDomain
					// event gets one subscription however many handlers are added.
					if (UnhandledExceptionHandler == value)
					{
						AppDomain.CurrentDomain.UnhandledException +=  CurrentDomain_UnhandledException;
					}
				}
			}

			remove
			{
				lock(lockObject)
				{
					// True only when value is the last remaining handler, so the AppDomain hook is
					// removed just as the delegate becomes empty.
					if (UnhandledExceptionHandler == value)
					{
						AppDomain.CurrentDomain.UnhandledException -=  CurrentDomain_UnhandledException;
					}
					UnhandledExceptionHandler -= value;
				}
			}
		}

		/// <summary>
		/// Hidden constructor
		/// </summary>
		protected UnhandledExceptionCollector() { }

		/// <summary>
		/// Handles unhandled exception from the <see cref="AppDomain"/>
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">A <see cref="UnhandledExceptionEventArgs"/> 
		/// that contains the event data.</param>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			HandleException(e.ExceptionObject, e.IsTerminating);
		}

		/// <summary>
		/// Passes an unhandled exception to the registered handlers.
		/// </summary>
		/// <param name="exception">instance as caught in our event handlers.</param>
		/// <param name="isTerminating">Runtime will terminate after exception.</param>
		protected static void HandleException(object exception, bool isTerminating)
		{
			// Thread interruption and abort are not passed on, so they never reach the handlers
			// and never cause Environment.Exit.
			if (!(exception is ThreadInterruptedException) &&
				!(exception is ThreadAbortException))
			{
				try
				{
					lock (lockObject)
					{
						// Called without a null check; the AppDomain hook exists only while at
						// least one handler is subscribed.
						UnhandledExceptionHandler(null, 
							new CommonUnhandledExceptionEventArgs(exception));
					}
				}
				finally
				{
					// When the runtime is already terminating it ends the process itself;
					// otherwise the process is ended here with ExitCode.GeneralError, even if a
					// handler throws.
					if (!isTerminating)
					{
						Environment.Exit(ExitCode.GeneralError);
					}
				}
			}
		}
	}
}
