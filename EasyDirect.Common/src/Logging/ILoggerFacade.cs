namespace EasyDirect.Common.Logging
{
    using System;
    using EasyDirect.Common.Exceptions;

    /// <summary>
    /// LoggerFacade interface is implemented by all adapters to 
    /// external logging libraries.
    /// </summary>
    public interface ILoggerFacade
    {
        /// <summary>
        /// Send a trace message for normal working routines.
        /// </summary>
        void Trace(string message, params Object[] args);
        /// <summary>
        /// Send a debug message.
        /// </summary>
        void Debug(string message, params Object[] args);
        /// <summary>
        /// Send a verbose message for normal working routines.
        /// </summary>
        void LogVerbose(string message, params Object[] args);
        /// <summary>
        /// Send an information message.
        /// </summary>
        void LogInfo(string message, params Object[] args);
        /// <summary>
        /// Send a notice message.
        /// </summary>
        void LogNotice(string message, params Object[] args);
        /// <summary>
        /// Send a warning message.
        /// </summary>
        void LogWarning(string message, params Object[] args);
        /// <summary>
        /// Send an error message.
        /// </summary>
        void LogError(string message, params Object[] args);
        /// <summary>
        /// Send an exception message and return the custom exception.
        /// </summary>
        EasyDirectException LogError(Exception exception);
    }
}
