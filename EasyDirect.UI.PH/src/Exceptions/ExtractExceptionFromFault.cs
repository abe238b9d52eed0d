/*
 * Turns a WCF FaultException into an ExceptionDetails holding a fault kind and a localized message
 * for display. ExtractException reads the name of the fault's detail element and branches on it. A
 * FailureFault detail goes to ExtractFailureExceptionMessage, which walks the connectivity,
 * validation, update and sync failure lists in that order and concatenates one localized resource
 * string per recognized failure type. A FatalFault detail has its inner fault's message logged and
 * is shown with one fixed resource string. All text comes from LocalizationService.Instance, so
 * the culture active at call time decides the wording.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;

using EasyDirect.UI.CyreNia.Localization;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.UI.PH.Exceptions
{
    [ExcludeFromCodeCoverage]
    public static class ExtractExceptionFromFault
    {
        /// <summary>
        /// Never returns null. When the fault has no detail, or its detail element has any name
        /// other than FailureFault or FatalFault, the result keeps its defaults. ExceptionType
        /// stays FailureFault, the enum's first member (value 0), and Message stays null, so
        /// callers see the FailureFault type with no message.
        /// </summary>
        public static ExceptionDetails ExtractException(FaultException fex)
        {
            // The null check has to come first, because CreateMessageFault below is called on fex.
            ContractChecks.Requires<EasyDirectException>(fex != null, $"{nameof(fex)} is null");

            var msg = string.Empty;
            var exceptionDetails = new ExceptionDetails();
            var fault = fex.CreateMessageFault();

            if (fault.HasDetail)
            {
                // Name is the qualified name of the element the reader is positioned on, so the
                // match is exact and case-sensitive, and a prefixed element name matches neither
                // case.
                var exceptionDetail = fault.GetReaderAtDetailContents().Name;
                switch (exceptionDetail)
                {
                    case "FailureFault":
                        msg = ExtractFailureExceptionMessage(fault, msg);
                        exceptionDetails.ExceptionType = ExceptionDetails.EnumExceptionType.FailureFault;
                        exceptionDetails.Message = msg;
                        break;
                    case "FatalFault":
                        exceptionDetails.ExceptionType = ExceptionDetails.EnumExceptionType.FatalFault;
                        // The FatalFault detail is deserialized only in this branch, and its inner
                        // fault's message goes to the log, not to the user.
                        var fatalException = fault.GetDetail<FatalFault>().InnerFault;
                        if (fatalException != null)
                        {
                            Logger.LogError(fatalException.Message);
                        }

                        // The user always gets this single fixed resource string for a fatal
                        // fault, whatever the inner fault said.
                        msg = LocalizationService.Instance.Resources.Resource0277;
                        exceptionDetails.Message = msg;
                        break;
                }
            }
            return exceptionDetails;
        }

        /// <summary>
        /// Builds the message by appending to msg with no separator. For example,
        /// ClientToAppServerConnectionBroken followed by MaximumInstrumentsReached yields
        /// Resource0031 immediately followed by Resource0038. A failure that appears twice is
        /// appended twice, and failure types without a case add nothing.
        /// </summary>
        private static string ExtractFailureExceptionMessage(MessageFault fault, string msg)
        {
            // The detail is deserialized again for each failure list; a null list counts as
            // empty.
            foreach (var connectivity in fault.GetDetail<FailureFault>().ConnectivityFailures ?? new List<ConnectivityFailure>())
            {
                switch (connectivity.FailureType)
                {
                    case ConnectivityFailureType.ClientToAppServerConnectionBroken:
                        msg = msg + LocalizationService.Instance.Resources.Resource0031;
                        break;
                    case ConnectivityFailureType.AppServerToDatabaseConnectionBroken:
                        msg = msg + LocalizationService.Instance.Resources.Resource0032;
                        break;
                    case ConnectivityFailureType.ActiveDirectoryDomainNameNotFoundBecauseNoAccess:
                        msg = msg + LocalizationService.Instance.Resources.Resource0033;
                        break;
                    case ConnectivityFailureType.ClientToAppServerTimeoutException:
                        msg = msg + LocalizationService.Instance.Resources.Resource0034;
                        break;
                    case ConnectivityFailureType.InstrumentDetectionFailed:
                        msg = msg + LocalizationService.Instance.Resources.Resource0035;
                        break;
                    case ConnectivityFailureType.InstrumentAlreadyExits:
                        msg = msg + LocalizationService.Instance.Resources.Resource0036;
                        break;
                    case ConnectivityFailureType.InstrumentVerificationFailed:
                        msg = msg + LocalizationService.Instance.Resources.Resource0037;
                        break;
                    case ConnectivityFailureType.InstrumentDoesNotMatch:
                        msg = msg + LocalizationService.Instance.Resources.Resource0246;
                        break;
                    case ConnectivityFailureType.MaximumInstrumentsReached:
                        msg = msg + LocalizationService.Instance.Resources.Resource0038;
                        break;
                    case ConnectivityFailureType.DatabaseCreationFailed:
                        msg = msg + LocalizationService.Instance.Resources.Resource0039;
                        break;
                    case ConnectivityFailureType.UnknownInstrumentDetected:
                        msg = msg + LocalizationService.Instance.Resources.Resource0276;
                        break;
                }
            }
            // Validation text always comes after all connectivity text, whatever order the
            // failures were raised in, because each list is walked separately.
            foreach (var validation in fault.GetDetail<FailureFault>().ValidationFailures ?? new List<ValidationFailure>())
            {
                switch (validation.FailureType)
                {
                    case ValidationFailureType.InvalidInstrumentConfiguration:
                        msg = msg + LocalizationService.Instance.Resources.Resource0040;
                        break;
                    case ValidationFailureType.InvalidInstrumentId:
                        msg = msg + LocalizationService.Instance.Resources.Resource0041;
                        break;
                    case ValidationFailureType.FilterValidationFailed:
                        msg = msg + LocalizationService.Instance.Resources.Resource0247;
                        break;
                }
            }
            foreach (var update in fault.GetDetail<FailureFault>().UpdateFailures ?? new List<UpdateFailure>())
            {
                switch (update.FailureType)
                {
                    case UpdateFailureType.UnableToConnectWithServer:
                        msg = msg + LocalizationService.Instance.Resources.Resource0332;
                        break;
                    case UpdateFailureType.FileCorrupted:
                        msg = msg + LocalizationService.Instance.Resources.Resource0333;
                        break;
                }
            }
            foreach (var sync in fault.GetDetail<FailureFault>().SyncFailures ?? new List<SyncFailure>())
            {
                switch (sync.FailureType)
                {
                    case SyncFailureType.DateTimeSyncFailed:
                        msg = msg + LocalizationService.Instance.Resources.Resource0453;
                        break;
                }
            }
            // Fallback when no list held a recognized failure type, including a FailureFault whose
            // lists are all null or empty.
            if (string.IsNullOrEmpty(msg))
            {
                msg = LocalizationService.Instance.Resources.Resource0030;
            }
            return msg;
        }
    }
}
