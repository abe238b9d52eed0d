namespace EasyDirect.Framework.PH.BussinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using EasyDirect.Common.Configuration;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.FailureContracts;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Common.Utility;
    using EasyDirect.Framework.Core;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Database;
    using EasyDirect.Framework.PH.EventArguments;
    using EasyDirect.Framework.PH.Export;
    using EasyDirect.Framework.PH.Filters;
    using EasyDirect.Framework.PH.Helpers;
    using EasyDirect.PH.BusinessObjects;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.PH.ServiceContracts.EventArguments;
    using EasyDirect.UI.CyreNia.Localization;

    /// <summary>
    /// Core engine for PH and CND
    /// </summary>
    /// <seealso cref="EasyDirect.Framework.Core.CoreEngine" />
    /// <seealso cref="EasyDirect.Framework.PH.BussinessLogic.IPhCoreEngine" />
    public class PhCoreEngine : CoreEngine, IPhCoreEngine
    {
        private readonly PhInstrumentDataDao instrumentDataDao;                             // data access layer for the pH and CND
        private readonly IAutoExportDao autoExportDataDao;                                  // data access layer for the auto-export
        private readonly IAutoExportHandler autoExportHandler;                              // auto-export handler
        private readonly LicenseDetailsHelper licenseHelper;                                // license helper

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhCoreEngine"/> class.
        /// </summary>
        /// <param name="sessionContainer">The session container.</param>
        /// <param name="instrumentFactory">The instrument factory.</param>
        /// <param name="detectionController">The detection controller.</param>
        /// <param name="instrumentDataDao">Data access layer of the pH and CND.</param>
        /// <param name="autoExportDao">Data access layer of the auto-export.</param>
        /// <param name="autoExportHandler">Data export handler.</param>
        /// <exception cref="EasyDirectFatalException">
        /// instrumentDataDao is null
        /// or
        /// autoExportDao is null
        /// or
        /// autoExportHandler is null
        /// </exception>
        public PhCoreEngine(IInstrumentSessionContainer sessionContainer, IInstrumentFactory instrumentFactory, IDetectionController detectionController, PhInstrumentDataDao instrumentDataDao, IAutoExportDao autoExportDao, IAutoExportHandler autoExportHandler)
            : base(sessionContainer, instrumentFactory, detectionController)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDataDao != null, "instrumentDataDao is null");
            ContractChecks.Requires<EasyDirectFatalException>(autoExportDao != null, "autoExportDao is null");
            ContractChecks.Requires<EasyDirectFatalException>(autoExportHandler != null, "autoExportHandler is null");

            // Patterns are taken from the culture of the thread that builds the engine and stored
            // globally, so a later culture change does not update them.
            ConfigurationHelper.DateTimePattern = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
            ConfigurationHelper.DatePattern = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            ConfigurationHelper.TimePattern = Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;

            this.instrumentDataDao = instrumentDataDao;
            this.autoExportDataDao = autoExportDao;
            // Subscribed before instruments are reinitialised, so data from a meter that
            // reconnects during start-up is not missed.
            this.SessionContainer.DataArrived += this.OnDataArrived;

            // Initialize the license helper
            this.licenseHelper = new LicenseDetailsHelper();
            // License events are wired before the initial load, so a licence change that is raised
            // during start-up still connects or disconnects meters.
            this.licenseHelper.LicenseRegistered += this.OnLicenseRegistered;
            this.licenseHelper.LicenseExpired += this.OnLicenseExpired;

            // subscribe our own Instrument deleted event to the core engine's event
            this.InstrumentDeleted += this.OnCoreEngineInstrumentDeleted;
            this.InstrumentFriendlyNameChanged += this.OnCoreEngineInstrumentFriendlyNameChanged;

            // Must run after the licence helper exists, because the load reads its validity to
            // decide whether each meter stays connected.
            this.InitialLoadConfiguredInstruments();

            if (this.licenseHelper.IsLicenseNotValid)
            {
                // Without a valid licence, detection is stopped so that no newly plugged meter is
                // picked up.
                this.DetectionController.StopWatchers();
            }

            // Handle Auto-Export
            this.autoExportHandler = autoExportHandler;
            // The handler field is assigned only here; handlers that run earlier in the
            // constructor and use it would find it unset.
            this.autoExportHandler.AutoExportStatusChanged += this.OnAutoExportStatusChanged;

            // The periodic timer is restored from the stored settings, so exports resume after a
            // service restart.
            if (this.autoExportDataDao.CheckIfPeriodicAutoExportIsOn())
            {
                this.autoExportHandler.StartExportTimer();
            }
        }

        /// <summary>
        /// Occurs when [instrument data arrived].
        /// </summary>
        public event EventHandler<DataArrivedEventArgs> InstrumentDataArrived;

        /// <summary>
        /// Occurs when [auto export status changed].
        /// </summary>
        public event EventHandler<AutoExportStatusEventArgs> AutoExportStatusChanged;

        /// <summary>
        /// Fetches the instrument data.
        /// </summary>
        /// <param name="instrumentId">The instrument identifier.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <returns>List of instrument datas</returns>
        /// <exception cref="EasyDirectFatalException">instrumentId is Empty</exception>
        public IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode)
        {
            // An empty identifier is rejected here; the filtered overload below has no such check.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty), "instrumentId is Empty");

            try
            {
                // The parallel projection may reorder records, so callers must not rely on the
                // order returned by the data layer.
                return this.instrumentDataDao.FetchInstrumentData(instrumentId, measurementType, measurementMode)
                    .AsParallel().Select(DtoMapper.PhInstrumentDataConverter.ConvertToPhInstrumentDataDto).ToList();
            }
            catch (EasyDirectException ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Fetches the instrument data.
        /// </summary>
        /// <param name="instrumentId">The instrument identifier.</param>
        /// <param name="filterParameters">The filter parameters.</param>
        /// <returns>List of instrument datas</returns>
        /// <exception cref="EasyDirectFatalException">
        /// filterParameters is null
        /// or
        /// MeasurementMode cannot be None
        /// or
        /// MeasurementType cannot be IntervalMeasurement
        /// </exception>
        /// <exception cref="FailureException">A filter parameter is not valid.</exception>
        public IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, FilterParameters filterParameters)
        {
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters != null, "filterParameters is null");
            // None and IntervalMeasurement are not accepted as query criteria.
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters.MeasurementMode != MeasurementModes.None, "MeasurementMode cannot be None");
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters.MeasurementType != MeasurementTypes.IntervalMeasurement, "MeasurementType cannot be IntervalMeasurement");

            var validationResults = new List<ValidationResult>();
            // The filters are materialised once, so the same instances are both validated and
            // passed to the query.
            var filterParameterCollection = filterParameters.FilterParmeters as BaseFilterParameter[] ?? filterParameters.FilterParmeters.ToArray();
            foreach (var filter in filterParameterCollection)
            {
                var validationContext = new ValidationContext(filter, null, null);
                // All results collect into one list, but the first invalid filter throws with an
                // empty message, so no detail reaches the caller.
                if (!Validator.TryValidateObject(filter, validationContext, validationResults))
                {
                    throw new FailureException(new ValidationFailure(ValidationFailureType.FilterValidationFailed, string.Empty));
                }
            }

            try
            {
                return this.instrumentDataDao.FetchInstrumentData(instrumentId, filterParameters.MeasurementType, filterParameters.MeasurementMode, filterParameterCollection)
                    .AsParallel().Select(DtoMapper.PhInstrumentDataConverter.ConvertToPhInstrumentDataDto).ToList();
            }
            catch (EasyDirectException ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates the instrument data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="EasyDirectFatalException">data is null</exception>
        public void UpdateInstrumentData(BaseInstrumentDataDto data)
        {
            ContractChecks.Requires<EasyDirectFatalException>(data != null, "data is null");
            this.instrumentDataDao.UpdateInstrumentData((PhBaseInstrumentData)DtoMapper.PhInstrumentDataConverter.ConvertToPhInstrumentData(data));
        }

        /// <summary>
        /// Deletes the instrument data.
        /// </summary>
        /// <param name="instrumentDataIds">The instrument data ids.</param>
        /// <exception cref="EasyDirectFatalException">instrumentDataIds is null</exception>
        public void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDataIds != null, "instrumentDataIds is null");
            this.instrumentDataDao.DeleteInstrumentData(instrumentDataIds);
        }

        /// <summary>
        /// Gets the auto export configuration of the instrument.
        /// </summary>
        /// <param name="instrumentId">Instrument identifier.</param>
        /// <returns>returns auto export configuration, or null if none exists</returns>
        public AutoExportConfigurationDto GetAutoExportConfiguration(Guid instrumentId)
        {
            var autoExportConfiguration = this.autoExportDataDao.GetAutoExportConfiguration(instrumentId);
            if (autoExportConfiguration == null)
            {
                return null;
            }

            return EasyDirect.Framework.PH.DtoMapper.PhInstrumentDataConverter
                .Convert<AutoExportConfigurationDto>(autoExportConfiguration);
        }

        /// <summary>
        /// Saves the auto export configuration data.
        /// </summary>
        /// <param name="autoExportConfiguration">The auto export configuration.</param>
        public void SaveAutoExportConfigurationData(AutoExportConfigurationDto autoExportConfiguration)
        {
            var autoExportConfigurationData = DtoMapper.PhInstrumentDataConverter.Convert<AutoExportConfiguration>(autoExportConfiguration);
            this.autoExportDataDao.SaveAutoExportConfiguration(autoExportConfigurationData);

            // Timer state always follows the stored setting after a save, whichever configuration
            // was changed.
            if (this.autoExportDataDao.CheckIfPeriodicAutoExportIsOn())
            {
                this.autoExportHandler.StartExportTimer();
            }
            else
            {
                this.autoExportHandler.StopExportTimer();
            }

            // Newest first, so status messages list the most recently updated meters at the top.
            var autoExportStatusDataList = this.autoExportDataDao.GetAllAutoExportStatus().OrderByDescending(dto => dto.LastStatusUpdatedTime).ToList();
            AutoExportStatusDataDto autoExportStatus;

            // Turning export off clears each meter's stored status and times, so re-enabling
            // starts from YetToRun rather than an old result.
            if (autoExportConfigurationData.IsAutoExportEnabled == false)
            {
                autoExportStatusDataList.ForEach(data =>
                {
                    data.AutoExportStatus = AutoExportStatus.Off;
                    data.LastExportTime = null;
                    data.LastStatusUpdatedTime = null;
                    this.autoExportDataDao.SaveAutoExportStatusData(data);
                });

                autoExportStatus = new AutoExportStatusDataDto
                {
                    AutoExportStatus = AutoExportStatus.Off,
                    InstrumentId = Guid.Empty,
                    LastExportTime = null,
                    StatusMessageList = new List<AutoExportStatusMessageDetail>()
                };
            }
            else
            {
                autoExportStatus = this.CalculateLatestStatus(autoExportStatusDataList, autoExportConfigurationData);
            }

            // The status is pushed to listeners after every save, even if nothing changed.
            this.AutoExportStatusChanged?.Invoke(this, new AutoExportStatusEventArgs(autoExportStatus));
        }

        /// <summary>
        /// Determines whether [is folder writable from service] [the specified file path].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        ///   <c>true</c> if [is folder writable from service] [the specified file path]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFolderWritableFromService(string filePath)
        {
            return AccessPermissionHelper.IsFolderWritable(filePath);
        }

        /// <summary>
        /// Gets the latest auto export status.
        /// </summary>
        /// <returns>Latest auto export status</returns>
        public AutoExportStatusDataDto GetLatestAutoExportStatus()
        {
            var autoExportStatusDataList = this.autoExportDataDao.GetAllAutoExportStatus().OrderByDescending(dto => dto.LastStatusUpdatedTime).ToList();
            // Guid.Empty selects the configuration that applies to all meters.
            var autoExportConfiguration = this.autoExportDataDao.GetAutoExportConfiguration(Guid.Empty);
            return this.CalculateLatestStatus(autoExportStatusDataList, autoExportConfiguration);
        }

        /// <summary>
        /// Changes the localization.
        /// </summary>
        /// <param name="cultureName">Name of the culture.</param>
        /// <exception cref="EasyDirect.Common.Exceptions.EasyDirectException">Error during localization change.</exception>
        public void ChangeLocalization(string cultureName)
        {
            try
            {
                LocalizationService.Instance.CurrentCulture = new CultureInfo(cultureName);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
                throw new EasyDirectException("Error during localization change.", exception);
            }
        }

        /// <summary>
        /// Calculates the latest status.
        /// </summary>
        /// <param name="statusDataList">The status data list.</param>
        /// <param name="autoExportConfiguration">The auto export configuration.</param>
        /// <returns>AutoExportStatusDataDto</returns>
        private AutoExportStatusDataDto CalculateLatestStatus(IEnumerable<AutoExportStatusData> statusDataList, AutoExportConfiguration autoExportConfiguration)
        {
            var latestAutoExportStatusDataDto = new AutoExportStatusDataDto
            {
                AutoExportStatus = AutoExportStatus.Off,
                InstrumentId = Guid.Empty,
                LastExportTime = null,
                StatusMessageList = new List<AutoExportStatusMessageDetail>()
            };

            // Any Failed or Success entry outranks YetToRun; one failure anywhere makes the overall
            // status Failed. For example, two Success and one Failed entry give Failed.
            if (statusDataList.Any(data => data.AutoExportStatus.Equals(AutoExportStatus.Failed) || data.AutoExportStatus.Equals(AutoExportStatus.Success)))
            {
                latestAutoExportStatusDataDto.AutoExportStatus = statusDataList.Any(data => data.AutoExportStatus.Equals(AutoExportStatus.Failed)) ? AutoExportStatus.Failed : AutoExportStatus.Success;

                foreach (var autoExportStatusData in statusDataList)
                {
                    var showAutoExportStatusMessage = false;
                    var autoExportStatusFailed = autoExportStatusData.AutoExportStatus.Equals(AutoExportStatus.Failed);

                    // A meter is listed if it has exported at least once or its last attempt
                    // failed; a meter with neither is left out.
                    if (autoExportStatusData.LastExportTime != null)
                    {
                        showAutoExportStatusMessage = true;
                    }
                    else if (autoExportStatusFailed)
                    {
                        showAutoExportStatusMessage = true;
                    }

                    if (showAutoExportStatusMessage)
                    {
                        latestAutoExportStatusDataDto.StatusMessageList.Add(new AutoExportStatusMessageDetail
                        {
                            StatusMessage = autoExportStatusData.InstrumentName + " | ",
                            LastExportDateTime = autoExportStatusData.LastExportTime,
                            IsFailed = autoExportStatusFailed
                        });
                    }
                }
            }
            else if (autoExportConfiguration != null && autoExportConfiguration.IsAutoExportEnabled)
            {
                latestAutoExportStatusDataDto.AutoExportStatus = AutoExportStatus.YetToRun;
            }

            return latestAutoExportStatusDataDto;
        }

        /// <summary>
        /// Initials the load configrued instruments.
        /// </summary>
        internal void InitialLoadConfiguredInstruments()
        {
            var allInstrumens = this.SessionContainer.GetAllInstrumentsFromDatabase(InstrumentType.InstrumentpH);
            if (allInstrumens != null)
            {
                foreach (var instrumentConfiguration in allInstrumens)
                {
                    var instrumentType = this.InstrumentFactory.GetInstrumentType(instrumentConfiguration.Details.InstrumentType);
                    var instrument = this.InstrumentFactory.CreateInstrument(instrumentType, instrumentConfiguration);
                    // Each stored meter is rebuilt from its saved configuration before the licence
                    // check, so it stays known to the container even when disconnected.
                    this.SessionContainer.ReinitializeInstrument(InstrumentType.InstrumentpH, instrument);

                    // An invalid licence keeps every loaded meter disconnected.
                    if (this.licenseHelper.IsLicenseNotValid)
                    {
                        this.SessionContainer.DisconnectInstrument(InstrumentType.InstrumentpH, instrument.InstrumentConfig.InstrumentId);
                    }
                }
            }
        }

        /// <summary>
        /// Called when [license expired].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnLicenseExpired(object sender, EventArgs e)
        {
            // Watchers stop first, so no meter is detected again while the others are being
            // disconnected.
            this.DetectionController.StopWatchers();
            var allInstrumens = this.SessionContainer.GetAllInstruments(InstrumentType.InstrumentpH);
            if (allInstrumens != null)
            {
                foreach (var instrumentConfiguration in allInstrumens)
                {
                    this.SessionContainer.DisconnectInstrument(InstrumentType.InstrumentpH, instrumentConfiguration.InstrumentId);
                }
            }
        }

        /// <summary>
        /// Called when [license registered].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnLicenseRegistered(object sender, EventArgs e)
        {
            // Watchers start before reconnecting, so meters plugged in during the licence change
            // are still detected.
            this.DetectionController.StartWatchers();
            var allInstrumens = this.SessionContainer.GetAllInstruments(InstrumentType.InstrumentpH);
            if (allInstrumens != null)
            {
                foreach (var instrumentConfiguration in allInstrumens)
                {
                    this.SessionContainer.ConnectInstrument(InstrumentType.InstrumentpH, instrumentConfiguration.InstrumentId);
                }
            }
        }

        /// <summary>
        /// Called when [data arrived].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParsingCompletedEventArgs"/> instance containing the event data.</param>
        private void OnDataArrived(object sender, ParsingCompletedEventArgs e)
        {
            this.RaiseDataArrived(e.ParsedObject);
        }

        /// <summary>
        /// Raises the data arrived.
        /// </summary>
        /// <param name="instrumentDatas">The instrument datas.</param>
        private void RaiseDataArrived(IEnumerable<BaseInstrumentData> instrumentDatas)
        {
            // Without subscribers, data is neither converted nor handed to auto-export.
            if (this.InstrumentDataArrived != null)
            {
                var dtoList = new List<BaseInstrumentDataDto>();

                foreach (var data in instrumentDatas)
                {
                    var instrumentData = DtoMapper.PhInstrumentDataConverter.ConvertToPhInstrumentDataDto(data);
                    dtoList.Add(instrumentData);
                }

                // Auto-export receives the batch before listeners are told about it.
                this.autoExportHandler.AutoExportReceivedData(dtoList);

                this.InstrumentDataArrived.Invoke(this, new DataArrivedEventArgs(dtoList));
            }
        }

        /// <summary>
        /// Called when [core engine instrument deleted].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="instrumentConfigurationEventArgs">The <see cref="InstrumentConfigurationEventArgs"/> instance containing the event data.</param>
        private void OnCoreEngineInstrumentDeleted(object sender, InstrumentConfigurationEventArgs instrumentConfigurationEventArgs)
        {
            // remove auto export data as well
            this.autoExportDataDao.RemoveAutoExportStatusData(instrumentConfigurationEventArgs.InstrumentConfigurationDto.InstrumentId);

            // The status is recalculated without the deleted meter, so its entry disappears from
            // the shown list.
            var latestAutoExportStatus = this.GetLatestAutoExportStatus();
            this.AutoExportStatusChanged?.Invoke(this, new AutoExportStatusEventArgs(latestAutoExportStatus));
        }

        /// <summary>
        /// Called when [core engine instrument friendly name changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="InstrumentConfigurationEventArgs"/> instance containing the event data.</param>
        private void OnCoreEngineInstrumentFriendlyNameChanged(object sender, InstrumentConfigurationEventArgs args)
        {
            var instrumentConfiguration = args.InstrumentConfigurationDto;
            var autoExportStatusData = this.autoExportDataDao.GetAutoExportStatusData(instrumentConfiguration.InstrumentId);
            // A meter that never had an export status has nothing to rename.
            if (autoExportStatusData == null)
            {
                return;
            }

            // The stored name is updated because status messages are built from it.
            autoExportStatusData.InstrumentName = instrumentConfiguration.Details.InstrumentFriendlyName;
            this.autoExportDataDao.SaveAutoExportStatusData(autoExportStatusData);

            var latestAutoExportStatus = this.GetLatestAutoExportStatus();
            this.AutoExportStatusChanged?.Invoke(this, new AutoExportStatusEventArgs(latestAutoExportStatus));
        }

        /// <summary>
        /// Called when [automatic export status changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnAutoExportStatusChanged(object sender, EventArgs eventArgs)
        {
            var latestAutoExportStatus = this.GetLatestAutoExportStatus();
            this.AutoExportStatusChanged?.Invoke(this, new AutoExportStatusEventArgs(latestAutoExportStatus));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.SessionContainer != null)
                    {
                        this.SessionContainer.DataArrived -= this.OnDataArrived;
                    }

                    if (this.autoExportHandler != null)
                    {
                        this.autoExportHandler.AutoExportStatusChanged -= this.OnAutoExportStatusChanged;
                        // The handler is disposed here, so the engine owns its lifetime.
                        this.autoExportHandler.Dispose();
                    }

                    if (this.licenseHelper != null)
                    {
                        this.licenseHelper.LicenseRegistered -= this.OnLicenseRegistered;
                        this.licenseHelper.LicenseExpired -= this.OnLicenseExpired;
                        this.licenseHelper.Dispose();
                    }

                    // unsubscribe our own Instrument deleted event to the core engine's event
                    this.InstrumentDeleted -= this.OnCoreEngineInstrumentDeleted;
                    this.InstrumentFriendlyNameChanged -= this.OnCoreEngineInstrumentFriendlyNameChanged;

                    // Set only when disposing; a finaliser call leaves the flag unset and still
                    // reaches the base class.
                    this.disposed = true;
                }

                // The base is always called with true, even from the finaliser path.
                base.Dispose(true);
            }
        }
    }
}
