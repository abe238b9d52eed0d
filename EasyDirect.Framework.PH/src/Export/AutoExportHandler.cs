/*
 * Runs pH data exports in two ways. A 30-second timer polls the stored configuration. When
 * scheduled export is enabled, not in Immediate mode, and at least one whole ExportDuration
 * interval in hours has passed, it starts one background task per pH instrument. Each task fetches
 * new data per measurement combination, exports it and records the outcome. AutoExportReceivedData
 * exports incoming data at once when the mode is Immediate. Both paths serialize on
 * autoExportLockObj and write the shared configuration's LastExportedTime and a per-instrument
 * status row, raising AutoExportStatusChanged after each save. Scheduled export begins only after
 * StartExportTimer. Dispose stops the timer and waits for tracked tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading.Tasks;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Logging;
using EasyDirect.PH.Export.ExportHandler;
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Data;
using EasyDirect.Framework.PH.Database;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.Core.DtoMappers;
using EasyDirect.Framework.PH.Helpers;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Configuration;

namespace EasyDirect.Framework.PH.Export
{
    /// <summary>
    /// Creates a timer that automatically exports PH data at user-defined intervals. 
    /// The default export mechanism is incremental export, which exports measurement-wise data. 
    /// Immediate export is also included, which exports the latest PH data in a separate export. 
    /// It can be enabled by the Auto Export Configuration parameters.
    /// </summary>
    public class AutoExportHandler : IAutoExportHandler, IDisposable
    {
        /// <summary>
        /// Keeps the configuration save and the status save together as one pair.
        /// </summary>
        readonly object dataAccessLockObj = new object();
        /// <summary>
        /// Shared by scheduled and immediate exports, so only one export of any kind runs at a
        /// time.
        /// </summary>
        readonly object autoExportLockObj = new object();
        readonly Timer periodicExportTimer;
        readonly IDataExportHandler exportHandler;
        readonly IAutoExportDao autoExportDao;
        readonly IInstrumentSessionContainer instrumentSessionContainer;
        readonly IInstrumentFactory instrumentFactory;
        /// <summary>
        /// Tasks are kept so Dispose can wait for them. The list is written by the timer callback
        /// and by AutoExportReceivedData.
        /// </summary>
        readonly List<System.Threading.Tasks.Task> exportTasks = new List<System.Threading.Tasks.Task>();
        readonly AutoExportDataFetchHelper autoExportDataFetchHelper;

        public event EventHandler AutoExportStatusChanged;

        private bool disposed;
        /// <summary>
        /// Every dependency must be non-null. The timer is created here but does not run until
        /// StartExportTimer.
        /// </summary>
        public AutoExportHandler(IPhInstrumentDataDao instrumentDataDao, IAutoExportDao autoExportDao, IDataExportHandler exportHandler, IInstrumentSessionContainer instrumentSessionContainer, IInstrumentFactory instrumentFactory)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDataDao != null, "instrumentDataDao is null");
            ContractChecks.Requires<EasyDirectFatalException>(autoExportDao != null, "autoExportDao is null");
            ContractChecks.Requires<EasyDirectFatalException>(exportHandler != null, "exportHandler is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentSessionContainer != null, "instrumentSessionContainer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");

            autoExportDataFetchHelper = new AutoExportDataFetchHelper(instrumentDataDao);
            this.autoExportDao = autoExportDao;
            this.exportHandler = exportHandler;
            this.instrumentSessionContainer = instrumentSessionContainer;
            this.instrumentFactory = instrumentFactory;

            // The 30 seconds is only the polling period. How often exports actually happen is
            // governed by ExportDuration, in hours, through CalculateHoursGap.
            periodicExportTimer = new Timer(TimeSpan.FromSeconds(30).TotalMilliseconds);
            periodicExportTimer.Elapsed += PeriodicExportTimerElapsed;
            // AutoReset is on, but the handler stops the timer on entry and restarts it on exit,
            // so ticks never overlap.
            periodicExportTimer.AutoReset = true;
        }

        /// <summary>
        /// Runs auto export operation at user-defined intervals.  
        /// Filters all the instruments and their measurements present in the database, which are pending for export.
        /// Fetches the instrument and its measurement data from the database and sends the data to Data Export handler to be exported in the Auto export folder path.
        /// Updates the data export status on the database.
        /// </summary>
        private void PeriodicExportTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped on entry and restarted on every exit path: the early return, after a caught
            // exception, and after tasks are queued.
            periodicExportTimer.Stop();
            try
            {
                AutoExportDateTimeFormatHelper.ReadAutoExportDateTimeFormat();

                // Keeps only tasks whose status is Running, so the list does not grow from tick to
                // tick.
                exportTasks.RemoveAll(subTask => subTask.Status != TaskStatus.Running);
                AutoExportConfiguration autoExportConfig = autoExportDao.GetAutoExportConfiguration(Guid.Empty);

                // Example: StartTime 08:00, no LastExportedTime, ExportDuration 2. At 09:59 the
                // gap is int(1.98/2) = 0 and the tick is skipped. At 11:30 it is int(3.5/2) = 1
                // and exports start. Immediate mode is skipped here because AutoExportReceivedData
                // handles it.
                if (autoExportConfig is null || !autoExportConfig.IsAutoExportEnabled
               || autoExportConfig.AutoExportScheduleMode == AutoScheduleModes.Immediate
               || CalculateHoursGap(autoExportConfig.LastExportedTime, autoExportConfig.ExportDuration, autoExportConfig.StartTime) <= 0)
                {
                    periodicExportTimer.Start();
                    return;
                }

                // One task per pH instrument. The tasks then queue on autoExportLockObj and run
                // one at a time.
                List<InstrumentConfiguration> instrumentConfigurationDatas = instrumentSessionContainer.GetAllInstruments(InstrumentType.InstrumentpH).ToList();
                foreach (var instrumentConfigurationData in instrumentConfigurationDatas)
                {
                    CreateExportTask(instrumentConfigurationData);
                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }

            periodicExportTimer.Start();
        }

        /// <summary>
        /// Calculates the latest exported time based on timestamps & interval
        /// </summary>
        /// <returns>Time of exporting</returns>
        private DateTime CalculateLastExportedTime(DateTime? lastExportedDateTime, int duration, DateTime startTime)
        {
            // Moves the base time forward by whole elapsed intervals, so the stored time stays on
            // the StartTime-based grid. Example: base 08:00, duration 2, now 13:10. The gap is
            // int(5.17/2) = 2, giving 08:00 + 4h = 12:00. The variable holds a count of intervals,
            // not hours.
            var hoursGap = CalculateHoursGap(lastExportedDateTime, duration, startTime);
            var intervalsPassed = hoursGap;
            DateTime lastExportedTime = startTime;
            if (lastExportedDateTime.HasValue)
            {
                lastExportedTime = lastExportedDateTime.Value;
            }
            return lastExportedTime.AddHours(intervalsPassed * duration);
        }

        /// <summary>
        /// Returns how many complete duration-hour intervals have passed since dateTime, or since
        /// startTime when dateTime is null. The cast truncates toward zero, so a partial interval
        /// counts as 0 and a time in the future gives zero or a negative number.
        /// </summary>
        private int CalculateHoursGap(DateTime? dateTime, int duration, DateTime startTime)
        {
            if (!dateTime.HasValue)
            {
                dateTime = startTime;
            }
            return (int)((DateTime.Now - dateTime.Value).TotalHours / duration);
        }

        private void CreateExportTask(InstrumentConfiguration instrumentConfigurationData)
        {
            // AutoExportInstrumentData catches its own exceptions. The task can therefore fault
            // only from the status save in its finally block, which is what this continuation
            // logs, along with each inner exception.
            var exportTask = Task.Run(() => AutoExportInstrumentData(instrumentConfigurationData));

            exportTask.ContinueWith(immediateExportResult =>
            {
                if (immediateExportResult.Status == TaskStatus.Faulted && immediateExportResult.Exception != null)
                {
                    Logger.LogError(immediateExportResult.Exception);
                    foreach (var subException in immediateExportResult.Exception.InnerExceptions)
                    {
                        Logger.LogError(subException);
                    }
                }
            }, TaskScheduler.Default);

            exportTasks.Add(exportTask);
        }

        void AutoExportInstrumentData(InstrumentConfiguration instrumentConfigurationData)
        {
            // Held for the whole fetch, export and status save, including the finally block.
            lock (autoExportLockObj)
            {
                // Starts as Failed so that any exception leaves Failed for the finally block to
                // save.
                var autoExportStatus = AutoExportStatus.Failed;
                // Set only when there is data to export. The finally save uses it to decide
                // whether this instrument's status row is written.
                bool isAutoExportDone = false;
                try
                {
                    // Read inside the lock, so it reflects any LastExportedTime already advanced
                    // by an earlier instrument's task.
                    AutoExportConfiguration autoExportConfig = autoExportDao.GetAutoExportConfiguration(Guid.Empty);
                    PhInstrumentType instrumentType = GetInstrumentTypeEnum(instrumentConfigurationData.Details.InstrumentType);
                    Dictionary<(MeasurementModes MeasurementMode, MeasurementTypes MeasurementType),
                        List<PhBaseInstrumentDataDto>>
                        exportData = new Dictionary<(MeasurementModes, MeasurementTypes),
                            List<PhBaseInstrumentDataDto>>();
                    AutoExportStatusData autoExportStatusData =
                        autoExportDao.GetAutoExportStatusData(instrumentConfigurationData.InstrumentId);

                    // The instrument's own status row takes precedence over the shared time. If a
                    // row exists with a null LastExportTime, for example after only failures, the
                    // value becomes null and the fetch helper falls back to StartTime.
                    DateTime? lastExportedTime = autoExportConfig.LastExportedTime;
                    if (autoExportStatusData is not null)
                    {
                        lastExportedTime = autoExportStatusData.LastExportTime;
                    }

                    // One query per mode/type pair mapped for this instrument type.
                    foreach ((MeasurementModes MeasurementMode, MeasurementTypes MeasurementType)
                             measurementCombination in MappingHelper.InstrumentTypeMeasurementMap[instrumentType])
                    {
                        List<PhBaseInstrumentDataDto> filteredData =
                            autoExportDataFetchHelper.GetFilteredDataForMeasurementCombination(
                            instrumentConfigurationData,lastExportedTime, autoExportConfig, measurementCombination);
                        // Empty combinations are left out, so the export only contains pairs that
                        // have data.
                        if (filteredData.Any())
                        {
                            exportData[
                                   measurementCombination] =
                                filteredData;
                        }
                    }

                    // With no new data, no file is written, yet the status still becomes Success.
                    // The finally save then only advances the shared configuration time.
                    if (exportData.Any())
                    {
                        isAutoExportDone = true;
                        var instrumentConfigurationDataDto =
                            GetInstrumentConfigurationDto(instrumentConfigurationData);
                        ExportData(instrumentType, exportData, autoExportConfig,
                            instrumentConfigurationDataDto.Details);
                    }

                    // Reached only when nothing above threw, so any exception leaves the status at
                    // Failed.
                    autoExportStatus = AutoExportStatus.Success;
                }
                catch (EasyDirectException ex)
                {
                    Logger.LogError(ex);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
                finally
                {
                    // Runs even after a failure so the Failed status is recorded for the
                    // instrument.
                    SaveInstrumentAutoExportStatusAndConfiguration(instrumentConfigurationData, isAutoExportDone,
                        autoExportStatus);
                }
            }
        }

        private InstrumentConfigurationDto GetInstrumentConfigurationDto(
            InstrumentConfiguration instrumentConfigurationData)
        {
            return InstrumentConfigurationConvertor.ConvertToInstrumentConfigurationDto(instrumentConfigurationData);
        }

        /// <summary>
        /// The factory resolves the instrument type string, and its result is cast to
        /// PhInstrumentType.
        /// </summary>
        private PhInstrumentType GetInstrumentTypeEnum(string instrumentType)
        {
            return (PhInstrumentType)instrumentFactory.GetInstrumentType(instrumentType);
        }

        /// <summary>
        /// Saves the auto export status of the instrument and its measurements to database for incremental export.
        /// </summary>
        private void SaveInstrumentAutoExportStatusAndConfiguration(InstrumentConfiguration instrumentConfigurationData, bool isAutoExportDone, AutoExportStatus autoExportStatus)
        {
            // Nothing is saved while auto export is disabled, not even a failure.
            AutoExportConfiguration autoExportConfig = autoExportDao.GetAutoExportConfiguration(Guid.Empty);
            if (autoExportConfig is null || !autoExportConfig.IsAutoExportEnabled)
            {
                return;
            }
            // Based on the shared time, which an earlier task in the same tick may already have
            // advanced. Example: the first task moves 08:00 to 12:00. A second task at 13:10 gets
            // a gap of int(1.17/2) = 0, so it keeps 12:00.
            DateTime newLastExportedTime = CalculateLastExportedTime(autoExportConfig.LastExportedTime, autoExportConfig.ExportDuration, autoExportConfig.StartTime);
            // The status row is written when an export happened or when it failed. A missing row
            // is created as YetToRun and then overwritten. On success, the shared and
            // per-instrument times both move to the grid time. LastStatusUpdatedTime also uses the
            // grid time, not the clock.
            if (isAutoExportDone || autoExportStatus.Equals(AutoExportStatus.Failed))
            {
                var autoExportStatusData = GetAutoExportStatusOfInstrument(instrumentConfigurationData.InstrumentId, instrumentConfigurationData.Details.InstrumentFriendlyName);
                autoExportStatusData.AutoExportStatus = autoExportStatus;
                if (autoExportStatus.Equals(AutoExportStatus.Success))
                {
                    autoExportConfig.LastExportedTime = newLastExportedTime;
                    autoExportStatusData.LastExportTime = autoExportConfig.LastExportedTime;
                }
                autoExportStatusData.LastStatusUpdatedTime = newLastExportedTime;
                SaveAutoExportConfigAndStatus(autoExportConfig, autoExportStatusData);
            }
            else if (autoExportStatus.Equals(AutoExportStatus.Success))
            {
                autoExportConfig.LastExportedTime = newLastExportedTime;
                autoExportDao.SaveAutoExportConfiguration(autoExportConfig);
            }
        }


        /// <summary>
        /// Creates the export data as per the type of instrument, serializes the data and saves it in a file in the Auto export folder path.
        /// </summary>
        /// <param name="instrumentType">Instrument type to get the respective serialized data for export</param>
        /// <param name="exportData">List of measurement sets which are available in the database for export</param>
        /// <param name="autoExportConfig">Auto export configuration for the export path and file name prefix</param>
        private void ExportData(PhInstrumentType instrumentType, Dictionary<(MeasurementModes MeasurementMode, MeasurementTypes MeasurementType), List<PhBaseInstrumentDataDto>> exportData, AutoExportConfiguration autoExportConfig, InstrumentDetailsDto instrumentDetailsDto)
        {
            var exportParams = new ExportSettings
            {
                ExportPath = autoExportConfig.ExportPath,
                ExportType = autoExportConfig.ExportFileFormat,
                FileNamePrefix = autoExportConfig.AutoExportPrefix,
                DelimiterType = autoExportConfig.DelimiterType
            };

            // Export location, file format, file name prefix and delimiter all come from the
            // stored configuration.
            exportHandler.Export(exportData, exportParams, instrumentType, instrumentDetailsDto, false);
        }

        /// <summary>
        /// Saves the auto export configuration entered by the user into the database.
        /// </summary>
        /// <param name="autoExportConfig">Auto export configuration entered by user and stored in local database</param>
        private void SaveAutoExportConfigAndStatus(AutoExportConfiguration autoExportConfig, AutoExportStatusData autoExportStatusData)
        {
            // The configuration is saved first, then the status row. Callers run inside
            // autoExportLockObj, so event handlers run on the export thread while that lock is
            // still held.
            lock (dataAccessLockObj)
            {
                autoExportDao.SaveAutoExportConfiguration(autoExportConfig);
                autoExportDao.SaveAutoExportStatusData(autoExportStatusData);
            }

            AutoExportStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts the auto export timer.
        /// </summary>
        public void StartExportTimer()
        {
            // Starting only resumes polling. Whether anything is exported still depends on the
            // configuration checked on each tick.
            try
            {
                periodicExportTimer.Start();
                Logger.LogInfo("Auto export timer started.");
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
                throw;
            }
        }

        /// <summary>
        /// Stops the periodic_export_timer from running.
        /// </summary>
        public void StopExportTimer()
        {
            // Stopping prevents further ticks. Tasks already queued keep running.
            try
            {
                periodicExportTimer.Stop();
                Logger.LogInfo("Auto export timer stopped.");
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
                throw;
            }
        }

        /// <summary>
        /// Queued regardless of schedule mode. PerformImmediateExport checks for Immediate mode
        /// itself, so in scheduled mode the call does nothing beyond fetching configuration.
        /// </summary>
        public void AutoExportReceivedData(IEnumerable<BaseInstrumentDataDto> baseInstrumentData)
        {
            AutoExportDateTimeFormatHelper.ReadAutoExportDateTimeFormat();
            var exportTask = Task.Run(() => PerformImmediateExport(baseInstrumentData));
            exportTasks.Add(exportTask);
            exportTask.ContinueWith(immediateExportResult =>
            {
                if (immediateExportResult.Status == TaskStatus.Faulted && immediateExportResult.Exception != null)
                {
                    Logger.LogError(immediateExportResult.Exception);
                }
            }, TaskScheduler.Default);
        }

        /// <summary>
        /// Uses the same lock as the scheduled tasks, so an immediate export waits until any
        /// scheduled instrument export has finished.
        /// </summary>
        private void PerformImmediateExport(IEnumerable<BaseInstrumentDataDto> instrumentData)
        {
            lock (autoExportLockObj)
            {
                // These defaults let the finally block run even when the batch is empty or a
                // lookup fails. A null instrumentConfigDto makes the save a no-op.
                Guid instrumentId = Guid.Empty;
                var instrumentName = string.Empty;
                DateTime? autoExportDateTime = null;
                // Stays at the enum default unless an Immediate export is actually attempted.
                AutoExportStatus autoExportStatus = default(AutoExportStatus);
                InstrumentConfigurationDto instrumentConfigDto = null;
                try
                {
                    // Any element that is not a PhBaseInstrumentDataDto throws
                    // InvalidCastException, which is caught below. The whole batch is filed under
                    // the first item's instrument and mode/type pair.
                    List<PhBaseInstrumentDataDto> phBaseInstrumentData = instrumentData.Cast<PhBaseInstrumentDataDto>().ToList();
                    if (phBaseInstrumentData.Any())
                    {
                        var sampleData = phBaseInstrumentData.First();
                        instrumentId = sampleData.InstrumentId;
                        var instrumentConfigData = instrumentSessionContainer.GetInstrumentConfiguration(InstrumentType.InstrumentpH, instrumentId);
                        if (instrumentConfigData == null)
                        {
                            // Returning inside the try still runs the finally block, which saves
                            // nothing because instrumentConfigDto is still null.
                            return;
                        }
                        instrumentConfigDto = GetInstrumentConfigurationDto(instrumentConfigData);
                        if (instrumentConfigDto == null)
                        {
                            return;
                        }

                        AutoExportConfiguration autoExportConfig = autoExportDao.GetAutoExportConfiguration(Guid.Empty);

                        instrumentName = instrumentConfigDto.Details.InstrumentFriendlyName;

                        if (autoExportConfig != null && autoExportConfig.IsAutoExportEnabled && autoExportConfig.AutoExportScheduleMode.Equals(AutoScheduleModes.Immediate))
                        {
                            // Set to Failed before exporting so that a failure inside the export is
                            // saved as Failed.
                            autoExportStatus = AutoExportStatus.Failed;
                            Dictionary<(MeasurementModes, MeasurementTypes), List<PhBaseInstrumentDataDto>> exportData =
                                new Dictionary<(MeasurementModes MeasurementMode, MeasurementTypes MeasurementType), List<PhBaseInstrumentDataDto>>
                                {
                                    [(sampleData.MeasurementMode, sampleData.MeasurementType)] = phBaseInstrumentData
                                };

                            ExportData(
                                GetInstrumentTypeEnum(instrumentConfigDto.Details.InstrumentType), exportData,
                                autoExportConfig, instrumentConfigDto.Details);
                            // Stamped after the export succeeds. It becomes both the shared
                            // LastExportedTime and the instrument's LastExportTime.
                            autoExportDateTime = DateTime.Now;
                            autoExportStatus = AutoExportStatus.Success;
                        }
                    }
                }
                catch (EasyDirectException exception)
                {
                    Logger.LogError(exception);
                }
                catch (Exception exception)
                {
                    Logger.LogError(exception);
                }
                finally
                {
                    // The status is saved only in Immediate mode with a resolved instrument. If
                    // the export threw, the status saved is Failed and neither export time
                    // changes.
                    SaveImmediateAutoExportStatusAndConfiguration(instrumentConfigDto, instrumentId,
                        instrumentName, autoExportStatus, autoExportDateTime);
                }
            }
        }

        private void SaveImmediateAutoExportStatusAndConfiguration(
            InstrumentConfigurationDto instrumentConfigDto, Guid instrumentId, string instrumentName,
            AutoExportStatus autoExportStatus, DateTime? autoExportDateTime)
        {
            AutoExportConfiguration autoExportConfig = autoExportDao.GetAutoExportConfiguration(Guid.Empty);
            // The configuration is read again, so a change to the mode or enabled flag made during
            // the export stops the save.
            if (instrumentConfigDto != null && autoExportConfig is not null && autoExportConfig.IsAutoExportEnabled && autoExportConfig.AutoExportScheduleMode.Equals(AutoScheduleModes.Immediate))
            {
                var autoExportStatusData =
                    GetAutoExportStatusOfInstrument(instrumentId,
                        instrumentName);
                autoExportStatusData.AutoExportStatus = autoExportStatus;
                if (autoExportStatus.Equals(AutoExportStatus.Success))
                {
                    autoExportConfig.LastExportedTime = autoExportDateTime;
                    autoExportStatusData.LastExportTime = autoExportDateTime;
                }

                // Here the update time is the wall clock, whereas the scheduled path stores the
                // grid-aligned time.
                autoExportStatusData.LastStatusUpdatedTime = DateTime.Now;
                SaveAutoExportConfigAndStatus(autoExportConfig, autoExportStatusData);
            }
        }

        /// <summary>
        /// Gets the auto export status for the instrument. Creates new instrument's auto export status as yet to run if 
        /// instrument's auto export status record is not existing.
        /// </summary>
        private AutoExportStatusData GetAutoExportStatusOfInstrument(Guid instrumentId, string instrumentName)
        {
            // A record created here is not stored by this method. The caller stores it through
            // SaveAutoExportConfigAndStatus.
            var autoExportStatus = autoExportDao.GetAutoExportStatusData(instrumentId);
            if (autoExportStatus == null)
            {
                autoExportStatus = new AutoExportStatusData
                {
                    InstrumentId = instrumentId,
                    AutoExportStatus = AutoExportStatus.YetToRun,
                    LastExportTime = null,
                    LastStatusUpdatedTime = null,
                    InstrumentName = instrumentName
                };
            }

            return autoExportStatus;
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

       

        /// <summary>
        /// Runs once, guarded by disposed. The timer is stopped first so no new tasks are queued.
        /// Each tracked task is then polled every second until it finishes and is disposed, which
        /// blocks the calling thread. Tasks dropped from the list on an earlier tick are not waited
        /// for.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    periodicExportTimer.Stop();
                    periodicExportTimer.Dispose();
                    exportTasks.ForEach(tasks =>
                    {
                        if (tasks != null)
                        {
                            while (!(tasks.IsFaulted || tasks.IsCanceled || tasks.IsCompleted))
                            {
                                System.Threading.Thread.Sleep(1000);
                            }
                            tasks.Dispose();
                        }
                    });
                    exportTasks.Clear();
                }
            }
            disposed = true;
        }
    }
}
