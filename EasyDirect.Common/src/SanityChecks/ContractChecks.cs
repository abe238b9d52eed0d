namespace EasyDirect.Common.SanityChecks
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using EasyDirect.Common.Exceptions;

    /// <summary>
    /// This class is derived from .NET 4.0 Code Contracts.
    /// Exceptions that are raised from those classes have been replaced with EasyDirectFatalException.
    /// 
    /// Please note that not all of the methods have been derived. Only the ones that are commonly used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ContractChecks
    {
        /// <summary>
        /// This class is derived from .NET 4.0 Code Contracts.
        /// Exceptions that are raised by those classes have been replaced with EasyDirectFatalException.
        /// 
        /// Preconditions are documented for a method, using the ContractChecks.Requires functions for argument checking at the beginning of the method (these are the most common). 
        /// Be certain not to allow any externally visible side effects prior to establishing the preconditions of a method.
        /// 
        /// ContractChecks.Requires and ContractChecks.Requires&lt;TException&gt; attempt to evaluate method arguments and object state and decide  if their values are valid
        /// with respect to expectations set for the method.  In the case that the expectations are not met, the requireCondition argument can return false
        /// and result in Code Contracts terminating execution. 
        /// </summary>
        /// <param name="requireCondition">The condition to check, if condition is false, start the termination of the execution.</param>
        public static void Requires(bool requireCondition)
        {
            // Fails with a fixed generic message; use the overload taking userMessage to say which
            // argument was wrong.
            if (!requireCondition)
                { throw new EasyDirectFatalException("The pre validation of the required condition failed."); }
        }

        /// <summary>
        /// This class is derived from .NET 4.0 Code Contracts. 
        /// Exceptions that are raised by those classes have been replaced with EasyDirectFatalException.
        /// 
        /// Preconditions are documented for a method, using the ContractChecks.Requires functions for argument checking at the beginning of the method (these are the most common). 
        /// Be certain not to allow any externally visible side effects prior to establishing the preconditions of a method.
        /// 
        /// ContractChecks.Requires and ContractChecks.Requires&lt;TException&gt; attempt to evaluate method arguments and object state and decide  if their values are valid
        /// with respect to expectations set for the method.  In the case that the expectations are not met, the requireCondition argument can return false
        /// and result in Code Contracts terminating execution. 
        /// </summary>
        /// <param name="requireCondition">The condition to check, if condition is false, start the termination of the execution.</param>
        /// <param name="userMessage">The custom error message to create the exception of.</param>
        public static void Requires(bool requireCondition, string userMessage)
        {
            // A null userMessage is passed straight to the exception constructor.
            if (!requireCondition)
                { throw new EasyDirectFatalException(userMessage); }
        }

        /// <summary>
        /// This class is derived from .NET 4.0 Code Contracts.
        /// Exceptions that are raised by those classes have been replaced with EasyDirectFatalException.
        /// 
        /// Preconditions are documented for a method, using the ContractChecks.Requires functions for argument checking at the beginning of the method (these are the most common). 
        /// Be certain not to allow any externally visible side effects prior to establishing the preconditions of a method.
        /// 
        /// ContractChecks.Requires and ContractChecks.Requires&lt;TException&gt; attempt to evaluate method arguments and object state and decide  if their values are valid
        /// with respect to expectations set for the method.  In the case that the expectations are not met, the requireCondition argument can return false
        /// and result in Code Contracts terminating execution. 
        /// </summary>
        /// <typeparam name="TException">Type of the exception the call back should create.</typeparam>
        /// <param name="requireCondition">The condition to check, if condition is false, start the termination of the execution.</param>
        public static void Requires<TException>(bool requireCondition) where TException : Exception
        {
            // Throws nothing when the condition holds, so the call has no cost beyond evaluating
            // the argument.
            if (!requireCondition)
            {
                // TException needs a public constructor taking a single string; Activator throws
                // MissingMethodException otherwise, which replaces the intended exception.
                var exception = Activator.CreateInstance(typeof(TException), new object[] { "The pre validation of the required condition failed." }) as TException;
                // If the created object is not a TException the failed condition is silently
                // ignored.
                if (exception != null) 
                    throw exception;
            }
        }

        /// <summary>
        /// This class is derived from .NET 4.0 Code Contracts.
        /// Exceptions that are raised by those classes have been replaced with EasyDirectFatalException.
        /// 
        /// Preconditions are documented for a method, using the ContractChecks.Requires functions for argument checking at the beginning of the method (these are the most common). 
        /// Be certain not to allow any externally visible side effects prior to establishing the preconditions of a method.
        /// 
        /// ContractChecks.Requires and ContractChecks.Requires&lt;TException&gt; attempt to evaluate method arguments and object state and decide  if their values are valid
        /// with respect to expectations set for the method.  In the case that the expectations are not met, the requireCondition argument can return false
        /// and result in Code Contracts terminating execution. 
        /// </summary>
        /// <typeparam name="TException">Type of the exception the call back should create.</typeparam>
        /// <param name="requireCondition">The condition to check, if condition is false, start the termination of the execution.</param>
        /// <param name="userMessage">The custom error message to create the exception of.</param>
        public static void Requires<TException>(bool requireCondition, string userMessage) where TException : Exception
        {
            if (!requireCondition)
            {
                // Same single-string constructor requirement as the overload above; the message is
                // the only argument passed.
                var exception = Activator.CreateInstance(typeof(TException), new object[] { userMessage }) as TException;
                if (exception != null)
                    throw exception;
            }
        }
    }
}
