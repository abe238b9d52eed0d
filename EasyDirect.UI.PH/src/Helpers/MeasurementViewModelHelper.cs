/*
 * Opens modal chart windows (control, statistics and calibration history) for the selected
 * measurement or calibration tab. Each public Open method collects the tab's parent records,
 * visible ids, selected ids and mode, and builds a map from instrument id to instrument details
 * fetched through the WCF consumer. It passes all of this to a ChartDataProcessorFactory. The
 * processor is then checked in a fixed order, and the first failed check throws an
 * EasyDirectException with a localized message; only when every check passes is a dialog shown,
 * owned by the view model given to the constructor. Both measurement charts share
 * PrepareMeasurementChartData, while the calibration path repeats the same gathering inline with
 * calibration records.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Charts.DataProcessingLogic;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.Exceptions;
using EasyDirect.UI.PH.View.Charts;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.PH.ViewModel.Charts;
using EasyDirect.UI.CyreNia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;

namespace EasyDirect.UI.PH.Helpers
{
    public class MeasurementViewModelHelper
    {
        private IDialogService dialogService;
        private LocalizedResources resources;
        private ServiceProxy.IWCFConsumer wcfConsumer;
        /// <summary>
        /// Passed as the owner to every ShowDialog call, so the chart windows open over this view
        /// model's view.
        /// </summary>
        private INotifyPropertyChanged measurementViewModel;

        public MeasurementViewModelHelper(INotifyPropertyChanged measurementViewModel, IDialogService dialogService, LocalizedResources resources, ServiceProxy.IWCFConsumer wcfConsumer)
        {
            this.dialogService = dialogService;
            this.resources = resources;
            this.wcfConsumer = wcfConsumer;
            this.measurementViewModel = measurementViewModel;
        }

        #region Common Methods
        /// <summary>
        /// Overwrites the caller's ref values from a measurement tab of either handled type. For
        /// any other tab type the ref values stay as passed (empty lists and regular mode in both
        /// callers), so the instrument map comes out empty, although GetAllInstruments is still
        /// called. instrumentDetailsMap is assigned on every path.
        /// </summary>
        private void PrepareMeasurementChartData(BaseTabViewModal selectedMeasurementTab, ref List<MeasurementInstrumentDataDto> allMeasurementsData, ref List<Guid> filteredDataIds, ref MeasurementModes measurementMode, ref List<Guid> selectedDataIds,
            out Dictionary<Guid, InstrumentDetailsDto> instrumentDetailsMap)
        {
            if (selectedMeasurementTab is MeasurementTabViewModel measurementTab)
            {
                // Only parent rows, those whose ChildInstrumentDataId is Guid.Empty, are kept as
                // chart data, so child rows never reach the chart processor from this path.
                allMeasurementsData = measurementTab.Measurements.Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).ToList();
                filteredDataIds = measurementTab.VisibleParentDataIds;
                // An empty visible-id list means no filter is active, so every parent record
                // counts as visible; for example, 3 parent rows with no filter give 3 visible ids.
                if (!filteredDataIds.Any())
                    filteredDataIds = allMeasurementsData.Select(dto => dto.InstrumentDataId).ToList();
                measurementMode = measurementTab.MeasurementMode;
                // A ref parameter cannot be captured by a lambda in C#, so the list is copied into
                // a local first; filteredIds2 below exists for the same reason.
                var filteredIds = filteredDataIds;
                // Intersecting with the visible ids drops any selected rows that the current
                // filter hides.
                selectedDataIds = measurementTab.GetSelectedInstrumentDataIds().Where(guid => filteredIds.Contains(guid)).ToList();
            }
            else if (selectedMeasurementTab is MultiMethodMeasurementTabViewModel multiMethodMeasurementTab)
            {
                allMeasurementsData = multiMethodMeasurementTab.Measurements.Cast<MeasurementInstrumentDataDto>().Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).ToList();
                filteredDataIds = multiMethodMeasurementTab.VisibleParentDataIds;
                if (!filteredDataIds.Any())
                    filteredDataIds = allMeasurementsData.Select(dto => dto.InstrumentDataId).ToList();
                measurementMode = multiMethodMeasurementTab.MeasurementMode;
                var filteredIds = filteredDataIds;
                selectedDataIds = multiMethodMeasurementTab.GetSelectedInstrumentDataIds().Where(guid => filteredIds.Contains(guid)).ToList();
            }
            // Widens a single selection to every visible id; with 1 of 5 visible rows selected,
            // all 5 are plotted, while 0 or 2 or more selections are left as they are. After
            // widening, both variables reference the same list instance.
            if (selectedDataIds.Count == 1)
            {
                //if only 1 data is selected then try plotting all data
                selectedDataIds = filteredDataIds;
            }
            //Get distinct list of instruments
            instrumentDetailsMap = new Dictionary<Guid, InstrumentDetailsDto>();
            var filteredIds2 = filteredDataIds;
            var instrumentIdsList = allMeasurementsData
                .Where(dto => filteredIds2.Contains(dto.InstrumentDataId))
                .Select(dto => dto.InstrumentId)
                .Distinct()
                .ToList();
            // The full instrument list is fetched once per call and then searched in memory for
            // each distinct instrument id.
            var instrumentsList = wcfConsumer.GetAllInstruments().ToList();
            foreach (var instrumentGuid in instrumentIdsList)
            {
                // An instrument id missing from the service's list is mapped to null details
                // rather than skipped; Add cannot hit a duplicate key because the ids were made
                // distinct.
                instrumentDetailsMap.Add(instrumentGuid, instrumentsList.FirstOrDefault(dto => dto.InstrumentId.Equals(instrumentGuid))?.Details);
            }
        }

        /// <summary>
        /// Returns the extracted fault message only for FatalFault and FailureFault types; any
        /// other type gives an empty string.
        /// </summary>
        internal string GetErrorMessageFromException(FaultException fex)
        {
            string ltErrorMessage = string.Empty;
            ExceptionDetails exDetails = ExtractExceptionFromFault.ExtractException(fex);
            if (exDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                ltErrorMessage = exDetails.Message;
            else if (exDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                ltErrorMessage = exDetails.Message;
            return ltErrorMessage;
        }
        #endregion

        #region Control Chart
        /// <summary>
        /// These starting values are what reaches the chart window when the tab is of a type
        /// PrepareMeasurementChartData does not handle.
        /// </summary>
        public void OpenControlChart(BaseTabViewModal selectedMeasurementTab)
        {
            var measurementsData = new List<MeasurementInstrumentDataDto>();
            var filteredDataIds = new List<Guid>();
            var selectedDataIds = new List<Guid>();
            var measurementMode = MeasurementModes.RegularMeasurementMode;
            PrepareMeasurementChartData(selectedMeasurementTab, ref measurementsData, ref filteredDataIds, ref measurementMode, ref selectedDataIds,
                out Dictionary<Guid, InstrumentDetailsDto> instrumentDetailsMap);
            OpenControlChartWindow(measurementsData, filteredDataIds, selectedDataIds, MeasurementTypes.Measurement, measurementMode, instrumentDetailsMap);
        }


        /// <summary>
        /// Checks run in the order plottable, no empty values selected, same units; only the first
        /// failure is reported, since each throws, and the dialog opens only when all three pass.
        /// </summary>
        private void OpenControlChartWindow(IEnumerable<MeasurementInstrumentDataDto> measurementsData, List<Guid> filteredDataIds, List<Guid> selectedDataIds, MeasurementTypes measurement, MeasurementModes measurementMode, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var chartDataProcessorFactory = new ChartDataProcessorFactory();
            IChartDataProcessor chartDataProcessor = chartDataProcessorFactory.GetChartDataProcessor(measurementsData, filteredDataIds, selectedDataIds, measurement, measurementMode, instrumentDetails);

            if (!chartDataProcessor.CanPlotChart())
            {
                throw new EasyDirectException(resources.Resource0400);
            }
            else if (chartDataProcessor.IsEmptyValuesSelected())
            {
                throw new EasyDirectException(resources.Resource0401);
            }
            else if (!chartDataProcessor.AreUnitsSame())
            {
                throw new EasyDirectException(resources.Resource0424);
            }
            else
            {
                var viewModel = new ControlChartWindowViewModel(chartDataProcessor, dialogService);
                dialogService.ShowDialog<ControlChartWindow>(measurementViewModel, viewModel);
            }
        }
        #endregion

        #region Statistics Chart
        /// <summary>
        /// Follows the same gathering as OpenControlChart, but opens the statistics window.
        /// </summary>
        public void OpenStatisticsChart(BaseTabViewModal selectedMeasurementTab)
        {
            var measurementsData = new List<MeasurementInstrumentDataDto>();
            var filteredDataIds = new List<Guid>();
            var selectedDataIds = new List<Guid>();
            var measurementMode = MeasurementModes.RegularMeasurementMode;
            PrepareMeasurementChartData(selectedMeasurementTab, ref measurementsData, ref filteredDataIds, ref measurementMode, ref selectedDataIds,
                out Dictionary<Guid, InstrumentDetailsDto> instrumentDetailsMap);
            OpenStatisticsChartWindow(measurementsData, filteredDataIds, selectedDataIds, MeasurementTypes.Measurement, measurementMode, instrumentDetailsMap);

        }

        private void OpenStatisticsChartWindow(IEnumerable<MeasurementInstrumentDataDto> measurementsData, List<Guid> filteredDataIds, List<Guid> selectedDataIds, MeasurementTypes measurement, MeasurementModes measurementMode, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var chartDataProcessorFactory = new ChartDataProcessorFactory();
            IChartDataProcessor chartDataProcessor = chartDataProcessorFactory.GetChartDataProcessor(measurementsData, filteredDataIds, selectedDataIds, measurement, measurementMode, instrumentDetails);

            // The statistics-specific check comes first, so its message takes precedence over the
            // general plotting, empty-value and unit messages.
            if (!chartDataProcessor.CanPlotStatistics())
            {
                throw new EasyDirectException(resources.Resource0465);
            }
            else if (!chartDataProcessor.CanPlotChart())
            {
                throw new EasyDirectException(resources.Resource0400);
            }
            else if (chartDataProcessor.IsEmptyValuesSelected())
            {
                throw new EasyDirectException(resources.Resource0401);
            }
            else if (!chartDataProcessor.AreUnitsSame())
            {
                throw new EasyDirectException(resources.Resource0424);
            }
            else
            {
                var viewModel = new StatisticsChartWindowViewModel(chartDataProcessor, dialogService);
                dialogService.ShowDialog<StatisticsChartWindow>(measurementViewModel, viewModel);
            }
        }
        #endregion

        #region Calibration Chart
        /// <summary>
        /// Repeats the gathering of PrepareMeasurementChartData inline with calibration records,
        /// using plain locals, so the lambdas capture filteredDataIds directly. Unlike the
        /// measurement path, calibrationData keeps child rows as well; only the default visible-id
        /// list is restricted to parent rows.
        /// </summary>
        public void OpenCalibrationChart(BaseTabViewModal selectedMeasurementTab)
        {
            var calibrationData = new List<EasyDirect.PH.ServiceContracts.DataContracts.CalibrationInstrumentDataDto>();
            var filteredDataIds = new List<Guid>();
            var selectedDataIds = new List<Guid>();
            var measurementMode = EasyDirect.Common.Enums.MeasurementModes.RegularMeasurementMode;

            if (selectedMeasurementTab is EasyDirect.UI.PH.ViewModel.CalibrationTabViewModel calibrationTab)
            {
                calibrationData = calibrationTab.Calibrations.ToList();
                filteredDataIds = calibrationTab.VisibleParentDataIds;
                if (!filteredDataIds.Any())
                    filteredDataIds = calibrationData.Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).Select(dto => dto.InstrumentDataId).ToList();
                measurementMode = calibrationTab.MeasurementMode;
                // Selected rows hidden by the current filter are dropped.
                selectedDataIds = calibrationTab.GetSelectedInstrumentDataIds().Where(guid => filteredDataIds.Contains(guid)).ToList();
            }
            else if (selectedMeasurementTab is EasyDirect.UI.PH.ViewModel.MultiMethodCalibrationTabViewModel multiMethodCalibrationTab)
            {
                calibrationData = multiMethodCalibrationTab.Calibrations.Cast<CalibrationInstrumentDataDto>().ToList();
                filteredDataIds = multiMethodCalibrationTab.VisibleParentDataIds;
                if (!filteredDataIds.Any())
                    filteredDataIds = calibrationData.Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).Select(dto => dto.InstrumentDataId).ToList();
                measurementMode = multiMethodCalibrationTab.MeasurementMode;
                selectedDataIds = multiMethodCalibrationTab.GetSelectedInstrumentDataIds().Where(guid => filteredDataIds.Contains(guid)).ToList();
            }

            // As in the measurement path, a single selected row is widened to all visible rows;
            // for example, 1 of 4 selected gives 4 plotted ids.
            if (selectedDataIds.Count == 1)
            {
                //if only 1 data is selected then try plotting all data
                selectedDataIds = filteredDataIds;
            }
            //Get distinct list of instruments
            var instrumentDetailsMap = new Dictionary<Guid, InstrumentDetailsDto>();
            var instrumentIdsList = calibrationData
                .Where(dto => filteredDataIds.Contains(dto.InstrumentDataId))
                .Select(dto => dto.InstrumentId)
                .Distinct()
                .ToList();
            var instrumentsList = wcfConsumer.GetAllInstruments().ToList();
            foreach (var instrumentGuid in instrumentIdsList)
            {
                // An instrument missing from the service's list maps to null details instead of
                // being left out of the map.
                instrumentDetailsMap.Add(instrumentGuid, instrumentsList.FirstOrDefault(dto => dto.InstrumentId.Equals(instrumentGuid))?.Details);
            }

            OpenCalibrationChartWindow(calibrationData, filteredDataIds, selectedDataIds, MeasurementTypes.Calibration, measurementMode, instrumentDetailsMap);
        }

        /// <summary>
        /// Same check order as the control chart, but the messages for empty values and mixed units
        /// depend on the measurement mode.
        /// </summary>
        private void OpenCalibrationChartWindow(IEnumerable<CalibrationInstrumentDataDto> calibrationData, List<Guid> filteredDataIds, List<Guid> selectedDataIds, MeasurementTypes measurement, MeasurementModes measurementMode, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var chartDataProcessorFactory = new ChartDataProcessorFactory();
            IChartDataProcessor chartDataProcessor = chartDataProcessorFactory.GetChartDataProcessor(calibrationData, filteredDataIds, selectedDataIds, measurement, measurementMode, instrumentDetails);

            if (!chartDataProcessor.CanPlotChart())
            {
                throw new EasyDirectException(resources.Resource0400);
            }
            else if (chartDataProcessor.IsEmptyValuesSelected())
            {
                string errMsg = "";
                // The three individual modes share one message and group mode has its own; any
                // other mode, including the regular mode used as the default, throws with an empty
                // message.
                switch (measurementMode)
                {
                    case MeasurementModes.IndividualRepeatabilityMode:
                    case MeasurementModes.IndividualReproducibilityMode:
                    case MeasurementModes.IndividualGroupMode:
                        errMsg = resources.Resource0496;
                        break;
                    case MeasurementModes.GroupMeasurementMode:
                        errMsg = resources.Resource0497;
                        break;
                    default:
                        errMsg = string.Empty;
                        break;
                }
                throw new EasyDirectException(errMsg);
            }
            else if (!chartDataProcessor.AreUnitsSame())
            {
                string errMsg = "";
                // Mode-dependent unit-mismatch message, chosen the same way as the empty-value
                // case: any mode not listed gives an empty message.
                switch (measurementMode)
                {
                    case MeasurementModes.IndividualRepeatabilityMode:
                    case MeasurementModes.IndividualReproducibilityMode:
                    case MeasurementModes.IndividualGroupMode:
                        errMsg = resources.Resource0498;
                        break;
                    case MeasurementModes.GroupMeasurementMode:
                        errMsg = resources.Resource0499;
                        break;
                    default:
                        errMsg = string.Empty;
                        break;
                }
                throw new EasyDirectException(errMsg);
            }
            else
            {
                var viewModel = new CalibrationHistoryWindowViewModel(chartDataProcessor, dialogService);
                dialogService.ShowDialog<CalibrationHistoryChartWindow>(measurementViewModel, viewModel);
            }
        }

        #endregion

    }
}
