using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.Logging;

namespace EasyDirect.Service.PH.Behaviours
{
    /// <summary>
    /// Encapsulates the error handling behaviours for easyDirect services.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StandardWcfServiceErrorHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            // Returning false leaves the session and instance context to standard WCF handling;
            // this handler only shapes the fault.
            return false; // continue with standard wcf exception/fault-handling
        }

        /// <summary>
        /// Provides fault exception from intercepted exception to send back to client and dispatch
        /// logging
        /// </summary>
        /// <param name="error"></param>
        /// <param name="version"></param>
        /// <param name="fault"></param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // A null error leaves no fault message.
            if (error != null)
            {
                // test for FailureExceptions
                FaultException faultException = TryCreateFailureFault(error as FailureException)
                                                    // dispatch return of unmanaged exceptions
                                                    ?? CreateFatalFault(error);
                // A FailureException becomes a FailureFault without logging; any other exception
                // is logged and becomes a FatalFault, so clients never see raw exception details.
                MessageFault msgFault = faultException.CreateMessageFault();
                // "ref Message fault" is passed on dispatch assembling
                Message msg = Message.CreateMessage(version, msgFault, faultException.Action);
                // Replacing the ref message is what WCF sends back to the client instead of its
                // default fault.
                fault = msg;
            }
            else
            {
                fault = null;
            }
        }

        private static FaultException TryCreateFailureFault(FailureException failureException)
        {
            FaultException faultException = null;

            // Returns null for non-failure errors so the caller's ?? falls through to the fatal
            // fault.
            if (failureException != null)
            {
                faultException = new FaultException<FailureFault>(new FailureFault(failureException), "Service returned a failure fault.");
            }

            return faultException;
        }

        private FaultException CreateFatalFault(Exception error)
        {
            // The logged entry is wrapped as the inner exception, so the client fault refers to
            // the log entry rather than the original error.
            EasyDirectException logEntryEx = Logger.LogError(error);
            return new FaultException<FatalFault>(
                new FatalFault(new EasyDirectFatalException("Unknown error occured at service", logEntryEx)),
                "Unknown error occured at service. Please try again later.");
        }
    }
}
