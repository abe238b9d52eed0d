/*
 * Manages the set of pH instruments held by a session container: it turns incoming configuration
 * DTOs into stored, listening instruments, updates, deletes, connects and disconnects them, and
 * reports each step through events. Adding an instrument means probing the connection through the
 * detection controller, validating the detected configuration with data annotations, checking
 * capacity and duplicates, creating the object through the factory and verifying it before it is
 * stored. Devices the detection watchers find on their own arrive through OnInstrumentDetected.
 * They are either reconnected, if already stored, or offered to listeners, who answer through
 * InstrumentConfirmation. The constructor subscribes to both collaborators and starts the
 * watchers, and Dispose unsubscribes and disposes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.DtoMappers;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System.ComponentModel.DataAnnotations;

namespace EasyDirect.Framework.Core
{
    /// <summary>
    /// The Core Engine
    /// </summary>
    public abstract class CoreEngine : Interfaces.IInstrumentCoreEngine, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets Session Container
        /// </summary>
        protected Interfaces.IInstrumentSessionContainer SessionContainer { get; set; }

        /// <summary>
        /// Gets or sets the Detection Controller
        /// </summary>
        protected IDetectionController DetectionController { get; set; }

        /// <summary>
        /// Gets or sets the Instrument Factory
        /// </summary>
        protected IInstrumentFactory InstrumentFactory { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Report progress event
        /// </summary>
        public event EventHandler<ProgressNotifyEventArgs> ReportProgressChanged;

        /// <summary>
        /// New instrument detected event
        /// </summary>
        public event EventHandler<NewInstrumentDetectedEventArgs> NewInstrumentDetected;

        /// <summary>
        /// Instrument Connection Changed event
        /// </summary>
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentConnectionChanged;

        /// <summary>
        /// Instrument Added Event
        /// </summary>
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentAdded;

        /// <summary>
        /// Instrument Deleted event
        /// </summary>
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentDeleted;

        /// <summary>
        /// Update instrument friendly Name.
        /// </summary>
        protected event EventHandler<InstrumentConfigurationEventArgs> InstrumentFriendlyNameChanged;

        /// <summary>
        /// Instrument Updated Event
        /// </summary>
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentUpdated;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CoreEngine"/> class
        /// </summary>
        /// <param name="sessionContainer">The container fopr all the instruments</param>
        /// <param name="instrumentFactory">Factory for creating the instruments</param>
        /// <param name="detectionController">Controller for monitoring connection</param>
        protected CoreEngine(IInstrumentSessionContainer sessionContainer, IInstrumentFactory instrumentFactory, IDetectionController detectionController)
        {
            // All three collaborators are required. A null one fails here, before any event is
            // wired or any watcher is started.
            ContractChecks.Requires<EasyDirectFatalException>(sessionContainer != null, "sessionContainer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(detectionController != null, "detectionController is null");

            this.SessionContainer = sessionContainer;
            this.InstrumentFactory = instrumentFactory;
            this.DetectionController = detectionController;

            // Both handlers are attached before StartWatchers, so a detection raised as soon as
            // watching begins already reaches OnInstrumentDetected. Dispose removes these same two
            // subscriptions.
            this.DetectionController.InstrumentDetected += this.OnInstrumentDetected;
            this.SessionContainer.InstrumentConnectionChanged += this.OnInstrumentConnectionChanged;
            this.DetectionController.StartWatchers();
        }

        #region Interface Definition

        /// <summary>
        /// Get List of InstrumentConfigurationDto
        /// </summary>
        /// <returns></returns>
        public IEnumerable<InstrumentConfigurationDto> GetAllInstruments()
        {
            try
            {
                // Every stored pH instrument is mapped to a DTO. AsParallel is used without
                // AsOrdered, so callers get the list in no fixed order. ToList forces the
                // conversion inside the try, so an EasyDirectException thrown while converting is
                // also logged here.
                return this.SessionContainer.GetAllInstruments(EasyDirect.Common.Enums.InstrumentType.InstrumentpH).AsParallel().Select(
                    InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto).ToList();
            }
            catch (EasyDirectException ex)
            {
                // Only EasyDirectException is logged, then rethrown with a bare throw, which keeps
                // its stack trace. Other exception types pass through unlogged.
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Add Instrument to the system
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        /// <param name="instrumentType"></param>
        public void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, Enum instrumentType)
        {
            // The DTO and both of its nested parts must be present, because the conversion and the
            // settings changes below read them.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.ConnectionSettings != null, "instrumentConfigurationDto.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.Details != null, "instrumentConfigurationDto.Details is null");

            // Capacity is checked first, before the device is contacted, so a full container fails
            // with MaximumInstrumentsReached without any detection traffic.
            if (!this.SessionContainer.CanAddNewInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH))
            {
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.MaximumInstrumentsReached, string.Empty));
            }

            // This converted configuration only carries the connection settings into detection.
            // The stored instrument is built from the configuration that detection returns, not
            // from this one.
            InstrumentConfiguration tempInstConfig = InstrumentConfigurationConvertor.ConvertToInstrumentConfiguration(instrumentConfigurationDto);
            // Framing, prefix and timeouts are overwritten whatever the caller sent: CR LF
            // framing, an empty prefix and the values ResetDefaultTimeouts sets. UpdateInstrument
            // applies the same three settings.
            tempInstConfig.ConnectionSettings.EndOfLine = EasyDirect.Common.Enums.EnumStringFraming.StringFrameCrLf;

            tempInstConfig.ConnectionSettings.CommandPrefix = string.Empty;
            tempInstConfig.ConnectionSettings.ResetDefaultTimeouts();
            // A null result means nothing answered on the given connection settings. The
            // InstrumentDetected progress event is raised only after detection succeeds.
            InstrumentConfiguration detectedInstrumentConfiguration = this.DetectionController.DetectInstrument(tempInstConfig.ConnectionSettings);
            if (detectedInstrumentConfiguration == null)
            {
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentDetectionFailed, string.Empty));
            } this.RaiseProgressChanged(Framework.Common.Enums.Operations.AddInstrument, Framework.Common.Enums.ProgressStates.InstrumentDetected);

            // The detected configuration is tagged as pH before validation, so the validator and
            // the duplicate check see the type it will be stored under.
            detectedInstrumentConfiguration.TypeOfInstrument = EasyDirect.Common.Enums.InstrumentType.InstrumentpH;
            // Any validation result at all rejects the instrument. The individual messages are not
            // passed on in the failure.
            IEnumerable<ValidationResult> result = this.ValidateInstrumentConfiguration(detectedInstrumentConfiguration);
            if (result.Any())
            {
                throw new FailureException(new ValidationFailure(ValidationFailureType.InvalidInstrumentConfiguration, string.Empty));
            }

            // The duplicate check runs on the detected configuration before any instrument object
            // exists, so nothing has to be disconnected when it fails.
            if (this.SessionContainer.IsInstrumentAlreadyConfigured(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, detectedInstrumentConfiguration))
            {
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentAlreadyExits, string.Empty));
            }

            // The factory result is cast to the pH type enum, and UnKnown means the reported model is
            // not one the factory knows.
            EasyDirect.Common.Enums.PhInstrumentType phInstrumentType = (EasyDirect.Common.Enums.PhInstrumentType)this.InstrumentFactory.GetInstrumentType(detectedInstrumentConfiguration.Details.InstrumentType);            

            if (phInstrumentType == EasyDirect.Common.Enums.PhInstrumentType.UnKnown)
            {
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.UnknownInstrumentDetected, string.Empty));
            }

            // instrumentType is unboxed straight to the pH enum. A null value throws
            // NullReferenceException, and an Enum of another type throws InvalidCastException.
            // Example: a caller asks for one known pH model while a different known model answers;
            // the UnKnown check passes and this one throws InstrumentDoesNotMatch.
            if (phInstrumentType != (EasyDirect.Common.Enums.PhInstrumentType)instrumentType)
            {
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentDoesNotMatch, string.Empty));
            }
            
            InstrumentBase newInstrument = this.InstrumentFactory.CreateInstrument(phInstrumentType, detectedInstrumentConfiguration);
            // The detected configuration is assigned again on the created instrument, so the later
            // steps read and change it through InstrumentConfig whatever the factory set.
            newInstrument.InstrumentConfig = detectedInstrumentConfiguration;
            // VerifyInstrument contacts the device. On failure, Disconnect is called before
            // throwing, so the rejected instrument is not left connected, and it is never added to
            // the container.
            if (!newInstrument.VerifyInstrument())
            {
                newInstrument.Disconnect();
                throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentVerificationFailed, string.Empty));
            }

            // The default name is built from the reported InstrumentData and numbered one above
            // the highest matching stored name. GetDefaultInstrumentFriendlyName shows the
            // numbering.
            newInstrument.InstrumentConfig.Details.InstrumentFriendlyName = this.GetDefaultInstrumentFriendlyName(newInstrument.InstrumentConfig.Details.InstrumentData);
            // CreatedDateTime is stamped with local time from DateTime.Now, not UTC.
            newInstrument.InstrumentConfig.CreatedDateTime = DateTime.Now;

            
            // The order is add, report InstrumentAdded progress, start listening, then raise InstrumentAdded.
            // Listeners see the instrument already stored and listening.
            this.SessionContainer.AddInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, newInstrument);
            this.RaiseProgressChanged(Framework.Common.Enums.Operations.AddInstrument,  Framework.Common.Enums.ProgressStates.InstrumentAdded);
            newInstrument.StartListening();
            this.RaiseInstrumentAdded(newInstrument.InstrumentConfig);
        }

        /// <summary>
        /// Update Instrument Details
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        public void UpdateInstrument(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // These are the same preconditions as in AddInstrument. Unlike AddInstrument, no
            // detection, validation or capacity check runs here, and the DTO's InstrumentId
            // selects the instrument that is replaced.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.ConnectionSettings != null, "instrumentConfigurationDto.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.Details != null, "instrumentConfigurationDto.Details is null");

            InstrumentConfiguration instrumentConfiguration = InstrumentConfigurationConvertor.ConvertToInstrumentConfiguration(instrumentConfigurationDto);
            instrumentConfiguration.ConnectionSettings.EndOfLine = EasyDirect.Common.Enums.EnumStringFraming.StringFrameCrLf;
            instrumentConfiguration.ConnectionSettings.CommandPrefix = string.Empty;
            instrumentConfiguration.ConnectionSettings.ResetDefaultTimeouts();

            // The stored configuration is read before the update so that its connection type and
            // friendly name can be compared with the new values afterwards.
            InstrumentConfiguration oldInstrumentConfiguration = this.SessionContainer.GetInstrumentConfiguration(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentConfiguration.InstrumentId);
            // The container receives the converted configuration, with its forced framing, prefix
            // and timeouts, before the connection types are compared.
            this.SessionContainer.UpdateInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentConfiguration);
            
            // A change of connection type is handled by deleting the stored instrument and
            // creating a new one from the updated settings, using the type from the old details,
            // and connecting it.
            if (oldInstrumentConfiguration.ConnectionSettings.ConnectionType != instrumentConfiguration.ConnectionSettings.ConnectionType)
            {
                // No InstrumentDeleted or InstrumentAdded event is raised for this swap. Listeners
                // only receive InstrumentUpdated at the end.
                this.SessionContainer.DeleteInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentConfiguration.InstrumentId);
                // The type comes from the old details rather than from the DTO, so the recreated
                // instrument is of the model that was already stored.
                Enum instrumentType = this.InstrumentFactory.GetInstrumentType(oldInstrumentConfiguration.Details.InstrumentType);
                InstrumentBase instrumentBase = this.InstrumentFactory.CreateInstrument(instrumentType, instrumentConfiguration);
                this.SessionContainer.AddInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentBase);
                // The new instrument is connected over its new link, as a stored one is at start.
                this.SessionContainer.ConnectInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentBase.InstrumentConfig.InstrumentId);
            }

            // The string comparison is ordinal, so a change of case alone counts as a rename. The
            // rename event is protected, so only derived classes can subscribe, and it fires
            // before InstrumentUpdated.
            if (oldInstrumentConfiguration.Details.InstrumentFriendlyName != instrumentConfiguration.Details.InstrumentFriendlyName)
            {
                // Both events carry the caller's DTO, not the converted configuration with its
                // overwritten connection settings.
                this.InstrumentFriendlyNameChanged?.Invoke(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto));
            }
            this.RaiseInstrumentUpdated(instrumentConfigurationDto);
        }

        /// <summary>
        /// Delete Instrument
        /// </summary>
        /// <param name="instrumentId">Instrument Guid</param>
        public void DeleteInstrument(Guid instrumentId)
        {
            // Guid.Empty is rejected as a fatal contract failure rather than looked up in the
            // container.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is Empty");

            InstrumentConfiguration instrumentConfiguration = this.SessionContainer.GetInstrumentConfiguration(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentId);
            if (instrumentConfiguration != null)
            {
                // The DTO is made before deletion, so the InstrumentDeleted event can still
                // describe the instrument after its data is gone.
                InstrumentConfigurationDto instrumentConfigDto = InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto(instrumentConfiguration);
                // DeleteInstrumentAndData is called here, while UpdateInstrument uses the
                // container's plain DeleteInstrument when it swaps connection types.
                this.SessionContainer.DeleteInstrumentAndData(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentId);
                this.RaiseProgressChanged(Framework.Common.Enums.Operations.DeleteInstrument, Framework.Common.Enums.ProgressStates.InstrumentDeleted);
                this.RaiseInstrumentDeleted(instrumentConfigDto);
            }
            else
            {
                // An unknown id throws InvalidInstrumentId and raises no progress or delete event.
                throw new FailureException(new ValidationFailure(ValidationFailureType.InvalidInstrumentId, string.Empty));
            }
        }

        /// <summary>
        /// Connect Instrument
        /// </summary>
        /// <param name="instrumentId">Instrument Guid</param>
        public void ConnectInstrument(Guid instrumentId)
        {
            // Connecting is left entirely to the container. Any connection change the container
            // reports reaches listeners through OnInstrumentConnectionChanged.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is Empty");

            this.SessionContainer.ConnectInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentId);
        }

        /// <summary>
        /// Disconnect Instrument
        /// </summary>
        /// <param name="instrumentId">Instrument Guid</param>
        public void DisconnectInstrument(Guid instrumentId)
        {
            // Only the empty id is checked here. How an unknown id is handled is up to the
            // container.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is Empty");

            this.SessionContainer.DisconnectInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentId);
        }

        /// <summary>
        /// Proceeds with Sync of DateTime. 
        /// </summary>
        /// <param name="instrumentId">Instrument Id</param>
        /// <returns></returns>
        public bool SyncDateTimeOfInstrument(Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is empty");

            // A false result from the container is returned as is. Only an exception becomes a
            // failure.
            try
            {
                return this.SessionContainer.SyncDateTimeOfInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, instrumentId);
            }
            catch (Exception ex)
            {
                // An exception of any type is logged and replaced by a DateTimeSyncFailed failure.
                // Callers see one failure kind, and the original exception appears only in the
                // log.
                Logger.LogError(ex);
                throw new FailureException(new SyncFailure(SyncFailureType.DateTimeSyncFailed, string.Empty));
            }
        }

        /// <summary>
        /// Instrument Confirmation implementation
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        /// <param name="confirmed"></param>
        public void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto, bool confirmed)
        {
            // This method receives a listener's answer to NewInstrumentDetected. The DTO's
            // InstrumentId picks the configuration that the detection controller holds for that
            // device.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.ConnectionSettings != null, "instrumentConfigurationDto.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto.Details != null, "instrumentConfigurationDto.Details is null");

            // Both answers end by removing the held configuration from the detection controller.
            // On the confirmed path that happens only if every check passes, so a thrown failure
            // leaves the configuration held.
            if (confirmed)
            {
                if (!this.SessionContainer.CanAddNewInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH))
                {
                    throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.MaximumInstrumentsReached, string.Empty));
                }

                // The configuration comes from the detection controller, not from the DTO, so any
                // edits a listener made to the DTO are not used; the DTO only supplies the id.
                InstrumentConfiguration detectedInstrumentConfiguration = this.DetectionController.GetInstrumentConfiguration(instrumentConfigurationDto.InstrumentId);
                detectedInstrumentConfiguration.TypeOfInstrument = EasyDirect.Common.Enums.InstrumentType.InstrumentpH;

                IEnumerable<ValidationResult> result = this.ValidateInstrumentConfiguration(detectedInstrumentConfiguration);
                if (result.Any())
                {
                    throw new FailureException(new ValidationFailure(ValidationFailureType.InvalidInstrumentConfiguration, string.Empty));
                }
                
                // The factory's type value goes straight to CreateInstrument. This path has no
                // caller-supplied type to compare it with.
                Enum instrumentType = this.InstrumentFactory.GetInstrumentType(detectedInstrumentConfiguration.Details.InstrumentType);
                InstrumentBase newInstrument = this.InstrumentFactory.CreateInstrument(instrumentType, detectedInstrumentConfiguration);
                
                // Here verification runs before the duplicate check, the reverse of AddInstrument,
                // so a duplicate device is still contacted once and then disconnected again.
                if (!newInstrument.VerifyInstrument())
                {
                    newInstrument.Disconnect();
                    throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentVerificationFailed, string.Empty));
                }

                if (this.SessionContainer.IsInstrumentAlreadyConfigured(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, detectedInstrumentConfiguration))
                {
                    newInstrument.Disconnect();
                    throw new FailureException(new ConnectivityFailure(ConnectivityFailureType.InstrumentAlreadyExits, string.Empty));
                }

                // As in AddInstrument, the default name is computed only after verification and
                // the duplicate check have passed.
                newInstrument.InstrumentConfig.Details.InstrumentFriendlyName = this.GetDefaultInstrumentFriendlyName(newInstrument.InstrumentConfig.Details.InstrumentData);
                newInstrument.InstrumentConfig.CreatedDateTime = DateTime.Now;

                this.SessionContainer.AddInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, newInstrument);

                // Progress is reported with Operations.InstrumentConfirmation, unlike AddInstrument, which
                // reports Operations.AddInstrument.
                this.RaiseProgressChanged(Framework.Common.Enums.Operations.InstrumentConfirmation, Framework.Common.Enums.ProgressStates.InstrumentAdded);
                newInstrument.StartListening();
                this.RaiseInstrumentAdded(newInstrument.InstrumentConfig);

                // The held configuration is dropped from the detection controller only after the
                // instrument is stored, listening and announced.
                this.DetectionController.RemoveInstrumentConfiguration(instrumentConfigurationDto.InstrumentId);
            }
            else
            {
                // A rejection only drops the held configuration. Nothing is contacted, stored or
                // raised.
                this.DetectionController.RemoveInstrumentConfiguration(instrumentConfigurationDto.InstrumentId);
            }
        }

        /// <summary>
        /// To get the instrument friendly name. eg : S700
        /// </summary>
        /// <param name="instrumentData"></param>
        /// <returns></returns>
        private string GetDefaultInstrumentFriendlyName(string instrumentData)
        {
            // Names are numbered against all stored pH instruments, fetched through
            // GetAllInstruments each time a name is made.
            IEnumerable<InstrumentConfigurationDto> Instruments = this.GetAllInstruments();

            // To get Instrument name with default model number. eg: "Seven Compact S220" => "Seven Compact"
            string friendlyName = GetInstrumentNameWithModelNumber(instrumentData);
            
            // A match needs the same InstrumentData and a stored name of the form base, space,
            // number. Example: "X Y 3" and "X Y 12" with base "X Y" both match.
            IEnumerable<EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto> instrumentsWithSameName = Instruments.Where(instrument => instrument.Details.InstrumentData == instrumentData && instrument.Details.InstrumentFriendlyName.StartsWith(friendlyName + " ", StringComparison.Ordinal));
            // Example: with base "X Y" and stored names "X Y 1" and "X Y 3" for the same data, the
            // maximum is 3, so the result is "X Y 4". With no match the count stays 0 and the name
            // is "X Y 1". Gaps in the numbering are not refilled.
            int count = 0;
            if (instrumentsWithSameName.Any())
            {
                // The text after the base name is parsed. For "X Y 3" that is " 3", and
                // int.TryParse accepts the leading space, giving 3. A name that does not parse
                // counts as 0. The highest number is used, as the list comes in no fixed order.
                count = instrumentsWithSameName.Max(instrument => int.TryParse(instrument.Details.InstrumentFriendlyName.Substring(friendlyName.Length), out int number) ? number : 0);
            }

            count++;
            return friendlyName + " " + count;
        }

        /// <summary>
        ///  To get Instrument name with default model number. eg: "Seven Compact S220" => "Seven Compact"
        /// </summary>
        /// <param name="strInstrumentName"></param>
        /// <returns></returns>
        private string GetInstrumentNameWithModelNumber(string strInstrumentName)
        {
            // The uppercase copy is used only for the keyword tests, so matching ignores case,
            // while the parts are split from the original text and keep their case. Splitting on
            // single spaces turns double spaces into empty parts, which BuildStringFromArray later
            // drops.
            var modelName = strInstrumentName.ToUpperInvariant();
            string[] strinstumentNameParts = strInstrumentName.Split(' ');
            // A name of one word is returned unchanged. The keyword tests run in order and the
            // first match wins. The first keyword contains the second, so it must be tested first
            // or the shorter keyword would catch both.
            if (strinstumentNameParts.Length >= 2)
            {
                if (modelName.Contains("SEVENCOMPACTDUO"))
                {
                    // Blanking a part removes it from the rebuilt name. Example: "A B C" with part
                    // 1 blanked becomes "A C".
                    strinstumentNameParts[1] = string.Empty;
                    strInstrumentName = BuildStringFromArray(strinstumentNameParts);
                }
                else if (modelName.Contains("SEVENCOMPACT"))
                {
                    strinstumentNameParts[1] = string.Empty;
                    strInstrumentName = BuildStringFromArray(strinstumentNameParts);
                }
                else if (modelName.Contains("SEVENEXCELLENCE"))
                {
                    Console.WriteLine("do nothing");
                }
                else if (modelName.Contains("SEVEN2GO PRO") && strinstumentNameParts.Length >= 3)
                {
                    // The third part is replaced by a code chosen by a measurement keyword, tested
                    // in order against the whole uppercase name, so the keyword may appear
                    // anywhere in it. If no keyword matches, the parts are only rejoined, which
                    // still collapses extra spaces. The length check guarantees that index 2
                    // exists.
                    if (modelName.Contains("PH") ) {
                        strinstumentNameParts[2] = "S8";
                    }
                    else if (modelName.Contains("COND") ) {
                        strinstumentNameParts[2] = "S7";
                    }
                    else if (modelName.Contains("DISSOLVED OXYGEN") && strinstumentNameParts.Length >= 4)
                    {
                        // This branch also blanks the fourth part, and its length check of at
                        // least four parts makes that index valid. Example: "A B C D E" becomes "A
                        // B", then the new code, then "E".
                        strinstumentNameParts[2] = "S9";
                        strinstumentNameParts[3] = string.Empty;
                    }
                    strInstrumentName = BuildStringFromArray(strinstumentNameParts);
                }
                else if (modelName.Contains("FIVEEASY PLUS") && strinstumentNameParts.Length >= 3)
                {
                    // The same pattern with two keywords. A name matching neither keeps its third
                    // part but is still rejoined.
                    if(modelName.Contains("PH") ) {
                        strinstumentNameParts[2] = "FP20";
                    }
                    else if(modelName.Contains("COND") ) {
                        strinstumentNameParts[2] = "FP30";
                    }
                    strInstrumentName = BuildStringFromArray(strinstumentNameParts);
                }    
            }            
            return strInstrumentName;
        }

        /// <summary>
        /// Builds the string from array.
        /// </summary>
        /// <param name="strinstumentNameParts">The strinstument name parts.</param>
        /// <returns></returns>
        private string BuildStringFromArray(string[] strinstumentNameParts)
        {
            // Each part is trimmed, blank parts are skipped, and the rest are joined with single
            // spaces; the final Trim removes the trailing space. Example: ["A", "", " C "] gives
            // "A C".
            StringBuilder sb = new StringBuilder();
            foreach (string strPart in strinstumentNameParts)
            {
                if (strPart.Trim().Length > 0)
                {
                    sb.Append(strPart.Trim()).Append(" ");
                }
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Validate Instrument Configuration
        /// </summary>
        /// <param name="instrumentConfiguration"></param>
        /// <returns></returns>
        private IEnumerable<ValidationResult> ValidateInstrumentConfiguration(InstrumentConfiguration instrumentConfiguration)
        {
            // Validation runs in three stages: configuration, then connection settings, then
            // details. It stops at the first stage that has errors, so the results hold errors
            // from one stage only. This overload of TryValidateObject checks only Required among
            // the property attributes, then object-level attributes and IValidatableObject.
            ValidationContext validationContext = new ValidationContext(instrumentConfiguration, null, null);
            List<ValidationResult> results = new List<ValidationResult>();
            if (!Validator.TryValidateObject(instrumentConfiguration, validationContext, results))
            {
                return results;
            }

            // The outer call does not descend into nested objects, so settings and details each
            // get their own pass. A null one makes the ValidationContext constructor throw
            // ArgumentNullException.
            validationContext = new ValidationContext(instrumentConfiguration.ConnectionSettings, null, null);
            if (!Validator.TryValidateObject(instrumentConfiguration.ConnectionSettings, validationContext, results))
            {
                return results;
            }

            validationContext = new ValidationContext(instrumentConfiguration.Details, null, null);
            // The outcome of this last pass is carried only in results. An empty list means the
            // configuration is valid.
            Validator.TryValidateObject(instrumentConfiguration.Details, validationContext, results);
            return results;
        }

        /// <summary>
        /// Instrument connection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void OnInstrumentConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // Connection changes from the container are forwarded to this engine's listeners as
            // DTOs.
            this.RaiseInstrumentConnectionChanged(args.InstrumentConfiguration);
        }

        /// <summary>
        /// Instrument detected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void OnInstrumentDetected(object sender, InstrumentDetectedEventArgs args)
        {
            // A device that is already stored is reconnected through the container, with its
            // details checked, and no listener is asked. An unknown device goes to listeners as
            // NewInstrumentDetected, and InstrumentConfirmation later fetches its configuration by
            // id.
            if (this.SessionContainer.IsInstrumentAlreadyConfigured(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, args.DetectedInstrumentConfiguration))
            {
                this.DetectionController.GetInstrumentConfiguration(args.DetectedInstrumentConfiguration.InstrumentId);
                this.SessionContainer.CheckInstrumentDetailsAndConnectInstrument(EasyDirect.Common.Enums.InstrumentType.InstrumentpH, args.DetectedInstrumentConfiguration);
            }
            else
            {
                this.RaiseNewInstrumentDetected(args);
            }
        }

        /// <summary>
        /// Raise new instument detected event
        /// </summary>
        /// <param name="args"></param>
        private void RaiseNewInstrumentDetected(InstrumentDetectedEventArgs args)
        {
            // The delegate is copied to a local, so a subscriber leaving between the null test and
            // the call cannot lead to a call on null. The DTO is built only when someone is
            // listening.
            var handler = this.NewInstrumentDetected;
            if (handler != null)
            {
                InstrumentConfigurationDto dto = InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto(args.DetectedInstrumentConfiguration);
                handler(this, new NewInstrumentDetectedEventArgs(dto));
            }
        }        

        /// <summary>
        /// Raise the Progress changed event
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="progressState"></param>
        /// <param name="failures"></param>
        private void RaiseProgressChanged(Framework.Common.Enums.Operations operation, Framework.Common.Enums.ProgressStates progressState, IFailure failures = null)
        {
            // The same copy-then-test pattern is used here. failures defaults to null, and every
            // call in this class leaves it null.
            var handler = this.ReportProgressChanged;
            if (handler != null)
            {
                handler(this, new ProgressNotifyEventArgs(operation, progressState, failures));
            }
        }

        /// <summary>
        /// Raise the InstrumentConnectionChanged event
        /// </summary>
        /// <param name="instrumentConfiguration"></param>
        private void RaiseInstrumentConnectionChanged(InstrumentConfiguration instrumentConfiguration)
        {
            var handler = this.InstrumentConnectionChanged;
            if (handler != null)
            {
                InstrumentConfigurationDto dto = InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto(instrumentConfiguration);
                handler(this, new InstrumentConfigurationEventArgs(dto));
            }
        }

        /// <summary>
        /// Raise the InstrumentAdded Event
        /// </summary>
        /// <param name="instrumentConfiguration"></param>
        private void RaiseInstrumentAdded(InstrumentConfiguration instrumentConfiguration)
        {
            // Listeners receive a DTO made from the stored configuration, raised after the
            // instrument is already listening.
            var handler = this.InstrumentAdded;
            if (handler != null)
            {
                InstrumentConfigurationDto dto = InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto(instrumentConfiguration);
                handler(this, new InstrumentConfigurationEventArgs(dto));
            }
        }

        /// <summary>
        /// Raise the InstrumentDeleted Event
        /// </summary>
        /// <param name="instrumentConfigDto"></param>
        private void RaiseInstrumentDeleted(InstrumentConfigurationDto instrumentConfigDto)
        {
            // The DTO made before deletion is passed straight through, because the stored
            // configuration no longer exists.
            var handler = this.InstrumentDeleted;
            if (handler != null)
            {
                handler(this, new InstrumentConfigurationEventArgs(instrumentConfigDto));
            }
        }

        /// <summary>
        /// Raise the InstrumentUpdated Event
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        private void RaiseInstrumentUpdated(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // Listeners receive the caller's DTO unchanged, not the stored configuration.
            var handler = this.InstrumentUpdated;
            if (handler != null)
            {
                handler(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto));
            }
        }

        #endregion

        /// <summary>
        /// Implementation of Dispose pattern
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed collaborators are released, and only on the disposing path. The
            // properties have protected setters, so the null tests guard against values a derived
            // class may have cleared.
            if (disposing)
            {
                if (this.SessionContainer != null)
                {
                    // Each handler is removed before its collaborator is disposed, so no event
                    // raised during disposal reaches this engine.
                    this.SessionContainer.InstrumentConnectionChanged -= this.OnInstrumentConnectionChanged;
                    this.SessionContainer.Dispose();
                }

                if (this.DetectionController != null)
                {
                    this.DetectionController.InstrumentDetected -= this.OnInstrumentDetected;
                    this.DetectionController.Dispose();
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// IDisposable Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // This follows the standard dispose pattern. The class declares no finalizer of its
            // own.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
