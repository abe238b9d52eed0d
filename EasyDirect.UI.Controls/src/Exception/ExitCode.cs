using System;

namespace EasyDirect.UI.Controls.Exception
{
    /// <summary>
    /// Provides the exit codes used when the application terminates.
    /// </summary>
    public static class ExitCode
    {
        /// <summary>
        /// Returns the exit code for success.
        /// </summary>
        public static int Success
        {
            get
            {
                // Returned when the process ends normally.
                return 0;
            }
        }

        /// <summary>
        /// Returns the exit code for general or non-specific errors.
        /// </summary>
        public static int GeneralError
        {
            get
            {
                // Passed to Environment.Exit after an unhandled dispatcher exception.
                return 1;
            }
        }
    }
}
