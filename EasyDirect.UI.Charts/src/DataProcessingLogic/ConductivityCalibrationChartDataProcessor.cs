using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using DevExpress.Xpf.Charts;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.Charts.Utility;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.CyreNia;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.Charts.DataProcessingLogic
{
    /// <summary>
    /// Represents a data processor for conductivity calibration charts.
    /// Processes data to be displayed in charts related to conductivity calibration.
    /// </summary>
    public class ConductivityCalibrationChartDataProcessor : IChartDataProcessor
    {
        /// <summary>
        /// Gets the determined child data list from the data to be shown in the chart.
        /// </summary>
        private readonly IEnumerable<CalibrationInstrumentDataDto> childDataList;

        /// <summary>
        /// Gets the determined measurement type associated with the data in the chart.
        /// </summary>
        private readonly MeasurementTypes measurementType;

        /// <summary>
        /// Gets the measurement mode associated with the chart data.
        /// </summary>
        private readonly MeasurementModes measurementMode;

        /// <summary>
        /// Dictionary storing instrument details, with instrument IDs as keys.
        /// </summary>
        private readonly Dictionary<Guid, InstrumentDetailsDto> instrumentDetails;

        /// <summary>
        /// Gets the randomizer object used to generate random colors for chart elements.
        /// </summary>
        private readonly ChartColorRandomizer chartColorRandomizer = new ChartColorRandomizer();

        /// <summary>
        /// Gets the collection of data to be displayed in the chart.
        /// </summary>
        private IEnumerable<PhBaseInstrumentDataDto> data;

        /// <summary>
        /// Collection of selected data Ids.
        /// </summary>
        private List<Guid> selectedDataIds;

        /// <summary>
        /// Collection of selected data.
        /// </summary>
        private List<PhBaseInstrumentDataDto> selectedData;

        /// <summary>
        /// Collection of data points for grid chart plotting.
        /// </summary>
        private List<ChartDataItem> chartGridDataList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConductivityCalibrationChartDataProcessor"/> class with the specified parameters.
        /// </summary>
        /// <param name="instrumentData">An enumerable collection of base instrument data items filtered by unique ID to be displayed in the chart.</param>
        /// <param name="filteredDataIds">The enumerable filtered list of data IDs.</param>
        /// <param name="selectedDataIds">The enumerable collection of data IDs that are selected to be displayed in the chart.</param>
        /// <param name="measurementType">Current measurement type set.</param>
        /// <param name="measurementModes">Measurement mode.</param>
        /// <param name="instrumentDetails">Instrument details obtained as a dictionary.</param>
        public ConductivityCalibrationChartDataProcessor(IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds, IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var tempInstrumentData = instrumentData.ToList();
            // Deferred query over a materialized list: it re-runs on each enumeration, and
            // PrepareChartDataItems later replaces it with a plain list that also holds the child
            // records.
            data = tempInstrumentData.Where(dto => filteredDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);

            // Every item must be a CalibrationInstrumentDataDto or Cast throws. Children are
            // records whose ChildInstrumentDataId (the id of the record they hang under) is in the
            // filter, newest first.
            childDataList = tempInstrumentData.Cast<CalibrationInstrumentDataDto>().Where(dto => filteredDataIds.Contains(dto.ChildInstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);

            // Built from the filtered data, so a selected id outside filteredDataIds never reaches
            // selectedData, though it still stays in selectedDataIds.
            this.selectedData = data.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
            this.selectedDataIds = selectedDataIds.ToList();
            this.measurementType = measurementType;
            this.measurementMode = measurementModes;
            this.instrumentDetails = instrumentDetails;
            this.IsResultSelectionAvailable = false;
        }

        /// <summary>
        /// Gets the data to be displayed in the chart.
        /// </summary>
        public IEnumerable<PhBaseInstrumentDataDto> Data => data;

        /// <summary>
        /// Checks if the chart plotting is possible based on the count of selected data.
        /// </summary>
        /// <returns>A boolean indicating whether the chart plotting is possible.</returns>
        public bool CanPlotChart()
        {
            // Counts the filtered data, including children appended by PrepareChartDataItems, so
            // the result can change after that call.
            return Data.Count() <= 5000;
        }

        /// <summary>
        /// Validates if all values in the selected dataset are empty or whitespace.
        /// </summary>
        /// <returns>True if all values are empty or whitespace, false otherwise.</returns>
        public bool IsEmptyValuesSelected()
        {
            // A record counts as empty only when its own CellConstant is null or empty and no
            // child of it has a non-blank CellConstant. One such record is enough to return true.
            foreach (var dataDto in Data.Cast<CalibrationInstrumentDataDto>().ToList())
            {
                // The parent uses IsNullOrEmpty while children use IsNullOrWhiteSpace, so a
                // whitespace-only parent value is not treated as empty here.
                if (!childDataList.Any(dto => dto.ChildInstrumentDataId.Equals(dataDto.InstrumentDataId) && !string.IsNullOrWhiteSpace(dto.CellConstant)) && string.IsNullOrEmpty(dataDto.CellConstant))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the measurement type associated with the data in the chart.
        /// </summary>
        public MeasurementTypes MeasurementType => this.measurementType;

        /// <summary>
        /// Gets the measurement mode associated with the chart data.
        /// </summary>
        public MeasurementModes MeasurementMode => this.measurementMode;

        /// <summary>
        /// Gets or sets the flag to enable or disable prev results.
        /// </summary>
        public bool IsResultSelectionAvailable { get; set; }

        /// <summary>
        /// Gets or sets the boolean value that indicates if result2 is selected.
        /// </summary>
        public bool IsResult2Selected { get; set; }

        /// <summary>
        /// Checks if chart/graph plotting with statistics is possible based on the count of selected data.
        /// </summary>
        public bool CanPlotStatistics()
        {
            // Needs at least four records, e.g. 4 returns true and 3 returns false.
            return Data.Count() > 3;
        }

        /// <summary>
        /// Gets the singleton localization resource service.
        /// Provides access to localized strings used throughout the application.
        /// </summary>
        public LocalizedResources Resources => LocalizationService.Instance.Resources;

        /// <summary>
        /// Checks if the units of selected samples are the same.
        /// </summary>
        public bool AreUnitsSame()
        {
            var listData = this.Data.Cast<CalibrationInstrumentDataDto>().ToList();
            // The first non-null unit is the reference. Records with a null unit are ignored, so a
            // list where every unit is null also returns true.
            var selectedUnit = listData.FirstOrDefault(dataDto => dataDto.CellConstantUnit != null)?.CellConstantUnit;
            // An empty list returns true.
            return !listData.Any() || listData.All(dto => dto.CellConstantUnit == selectedUnit || dto.CellConstantUnit == null);
        }

        /// <summary>
        /// Determines whether the limits are available for the chart.
        /// </summary>
        public bool AreLimitsAvailable()
        {
            return false;
        }

        /// <summary>
        /// Determines whether lower limits are enabled for the chart.
        /// </summary>
        public bool IsLowerLimitsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Determines whether upper limits are enabled for the chart.
        /// </summary>
        public bool IsUpperLimitsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Gets the upper limit for the chart.
        /// </summary>
        public double GetUpperLimit()
        {
            // Fixed at zero because AreLimitsAvailable and both limit flags always return false.
            return StringToNumberConverter.GetDoubleValue("0");
        }

        /// <summary>
        /// Gets the lower limit for the chart.
        /// </summary>
        public double GetLowerLimit()
        {
            return StringToNumberConverter.GetDoubleValue("0");
        }

        /// <summary>
        /// Prepares the chart data items based on the selected data and settings.
        /// </summary>
        public IEnumerable<ChartDataItem> PrepareChartDataItems()
        {
            // Reset on every call, so GetChartPlottingDataItems only shows the result of the
            // latest preparation.
            chartGridDataList = [];
            // Only top-level records (ChildInstrumentDataId equal to Guid.Empty) get their own X
            // position. Children are plotted only through their parent.
            var measuredData = data.Cast<CalibrationInstrumentDataDto>().ToList().Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).ToList();
            var displayData = childDataList.ToList();
            // X runs from Count down to 1 in newest-first order, so the newest record gets the
            // largest X. With 3 parents the X values are 3, 2, 1.
            int index = measuredData.Count;

            foreach (var calibrationDataDto in measuredData)
            {
                InstrumentDetailsDto instrument = null;
                // An instrument missing from the dictionary leaves instrument null, and the color
                // lookup then gets a null serial number and name.
                if (instrumentDetails.ContainsKey(calibrationDataDto.InstrumentId))
                {
                     instrument = instrumentDetails[calibrationDataDto.InstrumentId];
                }
                
                var isDataEmpty = string.IsNullOrWhiteSpace(calibrationDataDto.CellConstant);
                // An unparsable or blank CellConstant plots at Y = 0, but blank parents are not
                // added to the chart below.
                var chartDataItem = new ChartDataItem { XaxisValue = index--, YaxisValue = double.TryParse(calibrationDataDto.CellConstant, NumberStyles.Any, CultureInfo.InvariantCulture, out double value) ? value : 0, YaxisDisplayValue = isDataEmpty ? string.Empty : calibrationDataDto.CellConstant, InstrumentId = calibrationDataDto.InstrumentId, InstrumentDataId = calibrationDataDto.InstrumentDataId, DisplayUnit = calibrationDataDto.CellConstantUnit, PointColor = this.chartColorRandomizer.GetColorForInstrumentId(calibrationDataDto.InstrumentId, instrument?.SerialNumber, instrument?.InstrumentFriendlyName) };
                // The tooltip keeps the raw CellConstant, which can be null or whitespace for a
                // parent that is replaced by its children.
                List<KeyValuePair<string, string>> toolTip = [new KeyValuePair<string, string>(Resources.Resource0081, calibrationDataDto.CellConstant), new KeyValuePair<string, string>(Resources.Resource0051, calibrationDataDto.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture))];
                chartDataItem.GridToolTip = toolTip;
                if (!isDataEmpty)
                {
                    chartGridDataList.Add(chartDataItem);
                }
                else
                {
                    // A blank parent is replaced by every non-blank child. Each child takes the
                    // parent's X, so several children stack at one X position.
                    foreach (var calibrationDto in displayData.Where(dto => dto.ChildInstrumentDataId.Equals(calibrationDataDto.InstrumentDataId)))
                    {
                        if (!string.IsNullOrWhiteSpace(calibrationDto.CellConstant))
                        {
                            // The color lookup uses the child's InstrumentId with the parent's
                            // serial number and friendly name.
                            var childChart = new ChartDataItem { XaxisValue = chartDataItem.XaxisValue, YaxisValue = double.TryParse(calibrationDto.CellConstant, NumberStyles.Any, CultureInfo.InvariantCulture, out double value1) ? value1 : 0, YaxisDisplayValue = calibrationDto.CellConstant, InstrumentId = calibrationDto.InstrumentId, InstrumentDataId = calibrationDto.InstrumentDataId, ParentInstrumentDataId = calibrationDto.ChildInstrumentDataId, DisplayUnit = calibrationDto.CellConstantUnit, PointColor = this.chartColorRandomizer.GetColorForInstrumentId(calibrationDto.InstrumentId, instrument?.SerialNumber, instrument?.InstrumentFriendlyName) };
                            // The time shown is the parent's measurement time, not the child's.
                            toolTip = [new KeyValuePair<string, string>(Resources.Resource0081, calibrationDto.CellConstant), new KeyValuePair<string, string>(Resources.Resource0051, calibrationDataDto.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture))];
                            childChart.GridToolTip = toolTip;
                            chartGridDataList.Add(childChart);
                            // The child is appended to data so that selection, legend and count
                            // lookups can find it. Calling this method again appends the same
                            // children once more.
                            var newDataset = data.ToList();
                            newDataset.Add(calibrationDto);
                            data = newDataset;
                            // A child inherits the parent's selection, and only at the time of
                            // this call. SetSelectedDataIds later rebuilds selectedData from the
                            // enlarged data.
                            if (selectedDataIds.Contains(calibrationDataDto.InstrumentDataId))
                            {
                                selectedDataIds.Add(calibrationDto.InstrumentDataId);
                                selectedData.Add(calibrationDto);
                            }
                        }
                    }
                }
            }

            return this.chartGridDataList;
        }

        /// <summary>
        /// Gets all data items.
        /// </summary>
        /// <returns>{IEnumerable{ChartDataItem}}.</returns>
        public IEnumerable<ChartDataItem> GetChartPlottingDataItems()
        {
            // Filters the result of the last PrepareChartDataItems, so it is null before the first
            // call.
            return this.chartGridDataList.Where(dto => this.selectedDataIds.Contains(dto.InstrumentDataId)).ToList();
        }

        /// <summary>
        /// Retrieves the color mapping for the chart data items.
        /// </summary>
        /// <param name="chartDataItems">The list of chart data items.</param>
        /// <returns>An enumerable collection of custom legend items with their corresponding colors.</returns>
        public IEnumerable<CustomLegendItem> GetColorMapping(List<ChartDataItem> chartDataItems)
        {
            var colorMapping = chartColorRandomizer.ColorMapping;
            // Legend entries are limited to instruments of selected records that also appear in
            // the given items.
            var sampleMappingList = selectedData.Cast<CalibrationInstrumentDataDto>().ToList();
            var customLegendItems = new List<CustomLegendItem>();
            var sampleLegend = new List<Guid>();

            foreach (var data in chartDataItems)
            {
                var displayData = sampleMappingList.FirstOrDefault(w => w.InstrumentDataId == data.InstrumentDataId);
                if (displayData != null)
                {
                    sampleLegend.Add(displayData.InstrumentId);
                }
            }

            // Iterating the randomizer's mapping keeps its order and yields one legend entry per
            // instrument, whatever the number of points.
            foreach (var item in colorMapping)
            {
                if (sampleLegend.Contains(item.Key))
                {
                    var (friendlyName, color) = item.Value;
                    customLegendItems.Add(new CustomLegendItem { Text = friendlyName, MarkerBrush = new SolidColorBrush(color) });
                }
            }

            return customLegendItems;
        }

        /// <summary>
        /// Returns display unit for plotting.
        /// </summary>
        public string GetUnitForPlotting()
        {
            // First throws when nothing is selected. The unit is taken only from the newest
            // selected record.
            return this.selectedData.Cast<CalibrationInstrumentDataDto>().First().CellConstantUnit;
        }

        /// <summary>
        /// Sets the selected data Ids.
        /// </summary>
        /// <param name="selectedIds">{IEnumerable{Guid}}.</param>
        public void SetSelectedDataIds(IEnumerable<Guid> selectedIds)
        {
            var dataIds = selectedIds.ToList();
            this.selectedDataIds = dataIds;
            // The new selection is limited to ids present in data, including children appended
            // during preparation.
            this.selectedData = this.data.Where(dto => dataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
        }

        /// <summary>
        /// Calculates the sum of values in the provided chart data items.
        /// </summary>
        public double GetSum(List<ChartDataItem> chartDataItems)
        {
            // Always zero, and GetMean and GetStandardDeviation also always return zero.
            return 0;
        }

        /// <summary>
        /// Calculates the maximum value among the given chart data items.
        /// </summary>
        public double GetMax(List<ChartDataItem> chartDataItems)
        {
            var items = chartDataItems.Select(item => item.YaxisValue).ToList();
            // First throws on an empty list. The seed is also part of the loop, which does not
            // change the result.
            var max = chartDataItems.First().YaxisValue;
            foreach (var d in items)
            {
                if (d > max)
                {
                    max = d;
                }
            }

            return max;
        }

        /// <summary>
        /// Calculates the minimum value among the given chart data items.
        /// </summary>
        public double GetMin(List<ChartDataItem> chartDataItems)
        {
            var items = chartDataItems.Select(item => item.YaxisValue).ToList();
            // First throws on an empty list, and NaN values never replace the seed.
            var min = chartDataItems.First().YaxisValue;
            foreach (var d in items)
            {
                if (d < min)
                {
                    min = d;
                }
            }

            return min;
        }

        /// <summary>
        /// Calculates the mean value based on the sum and the number of chart data items.
        /// </summary>
        public double GetMean(double sum, List<ChartDataItem> chartDataItems)
        {
            return 0;
        }

        /// <summary>
        /// Calculates the standard deviation based on the mean and the number of chart data items.
        /// </summary>
        public double GetStandardDeviation(double mean, List<ChartDataItem> chartDataItems)
        {
            return 0;
        }

        /// <summary>
        /// Gets the header for the Result1 column.
        /// </summary>
        public string Result1ColumnHeader => this.Resources.Resource0081;

        /// <summary>
        /// Gets the header for the Result2 column.
        /// </summary>
        public string Result2ColumnHeader => this.Resources.Resource0081;

        /// <summary>
        /// Gets a value indicating whether the percentage zones are allowed in the chart.
        /// </summary>
        public bool IsPercentageZonesAllowed => false;

        /// <summary>
        /// Prepares the standard deviation data items based on the provided parameters.
        /// </summary>
        public IEnumerable<ChartDataItem> PrepareStandardDeviationDataItems(double maxSD1, double minSD1, double maxSD2, double minSD2, List<ChartDataItem> chartDataItems)
        {
            // Returns null rather than an empty sequence, so callers must check for null.
            return null;
        }
    }
}
