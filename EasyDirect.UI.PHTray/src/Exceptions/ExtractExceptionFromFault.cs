/*
 * Turns a FaultException from the pH service into an ExceptionDetails that holds a fault category
 * and localized text for display. The name of the fault's detail element picks the branch. A
 * FailureFault collects one localized string for each recognised connectivity or validation
 * failure. A FatalFault logs its inner message and returns one fixed localized text. Strings come
 * from LocalizationService.Instance, so the text follows whatever culture that service has loaded
 * at call time. A fault with no detail, or with a detail of any other name, yields an
 * ExceptionDetails whose ExceptionType is the enum's default value and whose Message is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Xml;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PHTray.Exceptions
{
    [ExcludeFromCodeCoverage]
    public static class ExtractExceptionFromFault
    {
        /// <summary>
        /// Reads the fault detail through an XmlReader only to look at its root element name, then
        /// deserializes the detail as the matching contract type.
        /// </summary>
        public static ExceptionDetails ExtractException(FaultException fex)
        {
            // Checks the argument, with EasyDirectFatalException as the exception type for a
            // failed check, before CreateMessageFault is called on it.
            ContractChecks.Requires<EasyDirectFatalException>(fex is not null, "fex is null");

            // Starts empty so that the fallback text below is used when no listed failure type
            // adds anything.
            string exceptionFailureString = string.Empty;
            ExceptionDetails exceptionDetails = new ExceptionDetails();

            var messageFault = fex.CreateMessageFault();
            if (messageFault != null && messageFault.HasDetail)
            {
                //Get a reader to read the fault message
                XmlReader reader = messageFault.GetReaderAtDetailContents();

                // The element name is compared without regard to case here, but the FatalFault
                // test below is case-sensitive.
                if (reader.Name.Equals("FailureFault", StringComparison.OrdinalIgnoreCase))
                {
                    exceptionDetails.ExceptionType = EnumExceptionType.FailureFault;

                    #region FailureFault

                    // The detail is deserialized again on each GetDetail call. Each failure list
                    // has its own null check and is read independently of the other.
                    if (messageFault.GetDetail<FailureFault>().ConnectivityFailures != null)
                    {
                        foreach (var failure in messageFault.GetDetail<FailureFault>().ConnectivityFailures)
                        {
                            // Failure types with no case here add nothing. Texts are appended with
                            // no separator, so two connectivity failures give their two resource
                            // strings back to back.
                            switch (failure.FailureType)
                            {
                                case ConnectivityFailureType.ClientToAppServerConnectionBroken:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0031;
                                    break;

                                case ConnectivityFailureType.AppServerToDatabaseConnectionBroken:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0032;
                                    break;

                                case ConnectivityFailureType.ActiveDirectoryDomainNameNotFoundBecauseNoAccess:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0033;
                                    break;

                                case ConnectivityFailureType.ClientToAppServerTimeoutException:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0034;
                                    break;

                                case ConnectivityFailureType.InstrumentDetectionFailed:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0035;
                                    break;

                                case ConnectivityFailureType.InstrumentAlreadyExits:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0036;
                                    break;

                                case ConnectivityFailureType.InstrumentVerificationFailed:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0037;
                                    break;

                                case ConnectivityFailureType.InstrumentDoesNotMatch:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0246;
                                    break;

                                case ConnectivityFailureType.MaximumInstrumentsReached:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0038;
                                    break;

                                case ConnectivityFailureType.DatabaseCreationFailed:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0039;
                                    break;
                            }
                        }

                    }

                    if (messageFault.GetDetail<FailureFault>().ValidationFailures != null)
                    {
                        foreach (var failure in messageFault.GetDetail<FailureFault>().ValidationFailures)
                        {
                            // Validation texts follow any connectivity texts. For example, a
                            // ClientToAppServerConnectionBroken failure plus an
                            // InvalidInstrumentId failure gives Resource0031 immediately followed
                            // by Resource0041.
                            switch (failure.FailureType)
                            {
                                case ValidationFailureType.InvalidInstrumentConfiguration:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0040;
                                    break;

                                case ValidationFailureType.InvalidInstrumentId:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0041;
                                    break;

                                case ValidationFailureType.FilterValidationFailed:
                                    exceptionFailureString += LocalizationService.Instance.Resources.Resource0247;
                                    break;
                            }
                        }
                    }

                    // Covers a FailureFault whose lists are null, empty, or hold only types not
                    // matched above; the user then sees the generic Resource0030 text.
                    if (string.IsNullOrEmpty(exceptionFailureString))
                    {
                        exceptionFailureString = LocalizationService.Instance.Resources.Resource0030;
                    }

                    exceptionDetails.Message = exceptionFailureString;
                    #endregion FailureFault
                }
                else if (reader.Name.Equals("FatalFault", StringComparison.Ordinal))
                {
                    exceptionDetails.ExceptionType = EnumExceptionType.FatalFault;

                    #region FatalFault
                    // Only the inner fault's message is logged, and it never reaches
                    // ExceptionDetails.Message. A null InnerFault skips the logging.
                    var fatalFault = messageFault.GetDetail<FatalFault>().InnerFault;
                    if (fatalFault != null)
                    {
                        Logger.LogError(fatalFault.Message);
                    }

                    // The text shown is the same for every FatalFault, whatever the inner fault
                    // said.
                    exceptionDetails.Message = LocalizationService.Instance.Resources.Resource0277;

                    #endregion FatalFault
                }
            }
            // Also returned when neither branch ran; in that case Message is null.
            return exceptionDetails;
        }
    }
}
