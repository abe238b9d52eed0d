using DevExpress.Xpf.Charts;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.Charts.Utility;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.CyreNia;
using EasyDirect.UI.CyreNia.Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace EasyDirect.UI.Charts.DataProcessingLogic
{
    /// <summary>
    /// Calibration Data Processing logic.
    /// </summary>
    public class PhCalibrationChartDataProcessor : IChartDataProcessor
    {
        private readonly IEnumerable<CalibrationInstrumentDataDto> childDataList;
        private readonly ChartColorRandomizer chartColorRandomizer = new ChartColorRandomizer();
        private readonly MeasurementTypes measurementType;
        private readonly MeasurementModes measurementMode;
        private readonly Dictionary<Guid, InstrumentDetailsDto> instrumentDetails;

        private IEnumerable<PhBaseInstrumentDataDto> data;
        private List<Guid> selectedDataIds;
        private List<PhBaseInstrumentDataDto> selectedData;
        private List<ChartDataItem> chartGridDataList;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhCalibrationChartDataProcessor"/> class.
        /// </summary>
        /// <param name="instrumentData">The instrument data.</param>
        /// <param name="filteredDataIds">The filtered data ids.</param>
        /// <param name="selectedDataIds">The selected data ids.</param>
        /// <param name="measurementType">Measurement Type</param>
        /// <param name="measurementModes">The Measurement modes.</param>
        /// <param name="instrumentDetails">Values related to Instrument Dtails.</param>
        public PhCalibrationChartDataProcessor(IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds, IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var dataList = instrumentData.ToList();
            // The result is deferred and not buffered. Each enumeration reruns the filter and the
            // sort until PrepareChartDataItems replaces data with a List.
            this.data = dataList.Where(dto => filteredDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
            // This throws InvalidCastException if any record is not a
            // CalibrationInstrumentDataDto. Detail records are matched by their parent id, the
            // ChildInstrumentDataId, being in the filter rather than their own id.
            this.childDataList = dataList.Cast<CalibrationInstrumentDataDto>().Where(dto => filteredDataIds.Contains(dto.ChildInstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
            // This captures only the selected top-level records. Detail records are added to it
            // later, during PrepareChartDataItems.
            this.selectedData = this.data.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
            this.selectedDataIds = selectedDataIds.ToList();
            this.measurementType = measurementType;
            this.measurementMode = measurementModes;
            this.instrumentDetails = instrumentDetails;
            this.IsResultSelectionAvailable = true;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public IEnumerable<PhBaseInstrumentDataDto> Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Determines whether this instance [can plot chart].
        /// </summary>
        /// <returns><c>true</c> if this instance [can plot chart]; otherwise, <c>false</c>.</returns>
        public bool CanPlotChart()
        {
            // The chart is refused above 5000 records. This count includes any detail records that
            // PrepareChartDataItems has already appended.
            return this.Data.Count() <= 5000;
        }

        /// <summary>
        /// Is the empty values selected
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyValuesSelected()
        {
            // A record counts as empty when either value is null, empty or contains "--". One such
            // record is enough to return true.
            foreach (var data in this.Data.Cast<CalibrationInstrumentDataDto>().ToList())
            {
                if (string.IsNullOrEmpty(data.SlopePercentage) || data.SlopePercentage.Contains("--") || string.IsNullOrEmpty(data.Offset) || data.Offset.Contains("--"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the type of the measurement.
        /// </summary>
        /// <value>
        /// The type of the measurement.
        /// </value>
        public MeasurementTypes MeasurementType
        {
            get
            {
                return this.measurementType;
            }
        }

        /// <summary>
        /// Gets the measurement mode.
        /// </summary>
        /// <value>
        /// The measurement mode.
        /// </value>
        public MeasurementModes MeasurementMode
        {
            get
            {
                return this.measurementMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is result selection available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is result selection available; otherwise, <c>false</c>.
        /// </value>
        public bool IsResultSelectionAvailable { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is result2 selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is result2 selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsResult2Selected { get; set; }

        /// <summary>
        /// Determines whether this instance [can plot statistics].
        /// </summary>
        /// <returns><c>true</c> if this instance [can plot statistics]; otherwise, <c>false</c>.</returns>
        public bool CanPlotStatistics()
        {
            return this.Data.Count() > 3;
        }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>
        /// The resources.
        /// </value>
        public LocalizedResources Resources => LocalizationService.Instance.Resources;

        /// <summary>
        /// Returns if the units are same
        /// </summary>
        /// <returns>Are units same</returns>
        public bool AreUnitsSame()
        {
            var dtoList = this.Data.Cast<CalibrationInstrumentDataDto>().ToList();
            // An empty set counts as having the same units. Otherwise every record must match the
            // first record's units, null included.
            var firstOffsetUnit = dtoList.FirstOrDefault()?.OffsetUnit;
            bool offsetUnit = !dtoList.Any() || dtoList.All(dto => dto.OffsetUnit == firstOffsetUnit);
            var firstSlopeUnit = dtoList.FirstOrDefault()?.SlopePercentageUnit;
            bool sloperUnit = !dtoList.Any() || dtoList.All(dto => dto.SlopePercentageUnit == firstSlopeUnit);
            

            return offsetUnit && sloperUnit;
        }

        #region Zones
        /// <summary>
        /// Are the Top and Bottom limits available
        /// </summary>
        /// <returns>Are Top and Bottom Limits available</returns>
        public bool AreLimitsAvailable()
        {
            return false;
        }

        /// <summary>
        /// Determines whether [is lower limits enabled].
        /// </summary>
        /// <returns></returns>
        public bool IsLowerLimitsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Determines whether [is upper limits enabled].
        /// </summary>
        /// <returns></returns>
        public bool IsUpperLimitsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Gets the upper limit.
        /// </summary>
        /// <returns></returns>
        public double GetUpperLimit()
        {
            return StringToNumberConverter.GetDoubleValue("0");
        }

        /// <summary>
        /// Gets the lower limit.
        /// </summary>
        /// <returns></returns>
        public double GetLowerLimit()
        {
            return StringToNumberConverter.GetDoubleValue("0");
        }
        #endregion

        #region Chart Plotting
        /// <summary>
        /// Prepares the chart data items.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ChartDataItem> PrepareChartDataItems()
        {
            this.chartGridDataList = new List<ChartDataItem>();
            // Only top-level entries, those with an empty ChildInstrumentDataId, become points
            // here. Detail records are reached only through the entry they belong to.
            var parentData = this.Data.Cast<CalibrationInstrumentDataDto>().ToList().Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).ToList();
            var childData = this.childDataList.ToList();
            int junction = parentData.Count;

            foreach (CalibrationInstrumentDataDto calibrationDataDto in parentData)
            {
                InstrumentDetailsDto instrumentDetail = null;
                if (this.instrumentDetails.ContainsKey(calibrationDataDto.InstrumentId))
                {
                    instrumentDetail = this.instrumentDetails[calibrationDataDto.InstrumentId];
                }

                // A semicolon in SlopePercentage marks an entry that holds several results. Such
                // an entry is never plotted. Its detail records, matched by ChildInstrumentDataId,
                // are plotted in its place. A null SlopePercentage counts as a single result.
                bool isResult1Available = calibrationDataDto.SlopePercentage?.Contains(";") == true;
                var chartDataItem = new ChartDataItem
                {
                    XaxisValue = junction--,
                    YaxisValue = double.TryParse(calibrationDataDto.SlopePercentage, NumberStyles.Any, CultureInfo.InvariantCulture, out var r) ? r : 0,
                    YaxisValue2 = double.TryParse(calibrationDataDto.Offset, NumberStyles.Any, CultureInfo.InvariantCulture, out double parsedOffset) ? parsedOffset : 0,
                    YaxisDisplayValue = isResult1Available ? string.Empty : calibrationDataDto.SlopePercentage,
                    Yaxis2DisplayValue = isResult1Available ? string.Empty : calibrationDataDto.Offset,
                    InstrumentId = calibrationDataDto.InstrumentId,
                    InstrumentDataId = calibrationDataDto.InstrumentDataId,
                    DisplayUnit = calibrationDataDto.SlopePercentageUnit,
                    DisplayUnit2 = calibrationDataDto.OffsetUnit,
                    PointColor = this.chartColorRandomizer.GetColorForInstrumentId(calibrationDataDto.InstrumentId, instrumentDetail?.SerialNumber, instrumentDetail?.InstrumentFriendlyName)
                };

                var gridToolTip = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>(this.Resources.Resource0090, calibrationDataDto.SlopePercentage),
                    new KeyValuePair<string, string>(this.Resources.Resource0286, calibrationDataDto.Offset),                     
                    new KeyValuePair<string, string>(this.Resources.Resource0051, calibrationDataDto.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture))
                };
                chartDataItem.GridToolTip = gridToolTip;
                if (!isResult1Available)
                {
                    this.chartGridDataList.Add(chartDataItem);
                }
                else
                {
                    foreach (var otherResult in childData.Where(dto => dto.ChildInstrumentDataId.Equals(calibrationDataDto.InstrumentDataId)))
                    {
                        // Detail records with no slope are skipped entirely. They get no chart
                        // point, and they are not added to data or to the selection.
                        if (!string.IsNullOrWhiteSpace(otherResult.SlopePercentage))
                        {
                            var childChartDataItem = new ChartDataItem
                            {
                                XaxisValue = chartDataItem.XaxisValue,
                                YaxisValue = double.TryParse(otherResult.SlopePercentage, NumberStyles.Any, CultureInfo.InvariantCulture, out double x) ? x : 0,
                                YaxisValue2 = double.TryParse(otherResult.Offset, NumberStyles.Any, CultureInfo.InvariantCulture, out double y) ? y : 0,
                                YaxisDisplayValue = otherResult.SlopePercentage,
                                Yaxis2DisplayValue = otherResult.Offset,
                                InstrumentId = otherResult.InstrumentId,
                                InstrumentDataId = otherResult.InstrumentDataId,
                                ParentInstrumentDataId = otherResult.ChildInstrumentDataId,
                                DisplayUnit = otherResult.SlopePercentageUnit,
                                DisplayUnit2 = otherResult.OffsetUnit,
                                PointColor = this.chartColorRandomizer.GetColorForInstrumentId(otherResult.InstrumentId, instrumentDetail?.SerialNumber, instrumentDetail?.InstrumentFriendlyName)
                            };
                            gridToolTip = new List<KeyValuePair<string, string>>()
                            {
                                new KeyValuePair<string, string>(this.Resources.Resource0090, otherResult.SlopePercentage),
                                new KeyValuePair<string, string>(this.Resources.Resource0286, otherResult.Offset),
                                new KeyValuePair<string, string>(this.Resources.Resource0051, calibrationDataDto.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture))
                            };
                            childChartDataItem.GridToolTip = gridToolTip;

                            this.chartGridDataList.Add(childChartDataItem);
                            // Each added detail record is appended to the data set, so Data,
                            // CanPlotChart and SetSelectedDataIds see these records after this
                            // method has run. The copy and reassignment are needed because data is
                            // held as an IEnumerable and has no Add.
                            var dtoList = this.data.ToList();
                            dtoList.Add(otherResult);
                            this.data = dtoList;
                            // A detail record is selected only when its parent entry is selected.
                            // A later call to SetSelectedDataIds replaces this list, so the detail
                            // records stay selected only if the caller passes their ids back in.
                            if (this.selectedDataIds.Contains(calibrationDataDto.InstrumentDataId))
                            {
                                this.selectedDataIds.Add(otherResult.InstrumentDataId);
                                this.selectedData.Add(otherResult);
                            }
                        }
                    }
                }
            }

            return this.chartGridDataList;
        }

        /// <summary>
        /// Gets the Items to be used to Plot a chart
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ChartDataItem> GetChartPlottingDataItems()
        {
            // This depends on PrepareChartDataItems having run first. Before that,
            // chartGridDataList is null and this throws.
            return this.chartGridDataList.Where(dto => this.selectedDataIds.Contains(dto.InstrumentDataId)).ToList();
        }

        /// <summary>
        /// Gets the color mapping.
        /// </summary>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        /// <returns></returns>
        public IEnumerable<CustomLegendItem> GetColorMapping(List<ChartDataItem> chartDataItems)
        {
            var chartColorMapping = this.chartColorRandomizer.ColorMapping;
            var dtoList = this.selectedData.Cast<CalibrationInstrumentDataDto>().ToList();

            List<CustomLegendItem> colorMapping = new List<CustomLegendItem>();
            List<Guid> instrumentIds = new List<Guid>();
            foreach (ChartDataItem data in chartDataItems)
            {
                // Records not in the current selection contribute no legend entry.
                CalibrationInstrumentDataDto dto = dtoList.FirstOrDefault(w => w.InstrumentDataId == data.InstrumentDataId);
                if (dto != null)
                {
                    instrumentIds.Add(dto.InstrumentId);
                }
            }

            // Legend order follows the order in which the colour randomizer first assigned
            // colours, not the order of the chart items. Each instrument appears once.
            foreach (KeyValuePair<Guid, (string InstrumentName, Color ColorDetails)> color in chartColorMapping)
            {
                if (instrumentIds.Contains(color.Key))
                {
                    var value = color.Value;
                    colorMapping.Add(new CustomLegendItem()
                    {
                        Text = value.InstrumentName,
                        MarkerBrush = new SolidColorBrush(value.ColorDetails)
                    });
                }
            }

            return colorMapping;
        }

        /// <summary>
        /// Gets the unit for plotting.
        /// </summary>
        /// <returns></returns>
        public string GetUnitForPlotting()
        {
            if (!this.IsResult2Selected)
            {
                // This throws if nothing is selected. Only the first selected record's unit is
                // used, so AreUnitsSame is what establishes that the unit holds for all records.
                return this.selectedData.Cast<CalibrationInstrumentDataDto>().First().SlopePercentageUnit;
            }

            return this.selectedData.Cast<CalibrationInstrumentDataDto>().First().OffsetUnit;
        }

        /// <summary>
        /// Sets the selected data ids.
        /// </summary>
        /// <param name="selectedIds">The selected ids.</param>
        public void SetSelectedDataIds(IEnumerable<Guid> selectedIds)
        {
            List<Guid> dataIds = selectedIds.ToList();
            this.selectedDataIds = dataIds;
            // This filters the current data. After PrepareChartDataItems, that includes the detail
            // records, so their ids can be selected.
            this.selectedData = this.data.Where(dto => dataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
        }
        #endregion

        #region Summary Calculations
        /// <summary>
        /// Gets the sum.
        /// </summary>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        /// <returns></returns>
        public double GetSum(List<ChartDataItem> chartDataItems)
        {
            return 0;
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        public double GetMax(List<ChartDataItem> chartDataItems)
        {
            double maxValue;
            List<double> yValues;

            if (this.IsResult2Selected)
            {
                yValues = chartDataItems.Select(item => item.YaxisValue2).ToList();
                // This throws on an empty list. Seeding with the first value lets negative offsets
                // come out right, which seeding with 0 would not.
                maxValue = chartDataItems.First().YaxisValue2;
            }
            else
            {
                yValues = chartDataItems.Select(item => item.YaxisValue).ToList();
                maxValue = chartDataItems.First().YaxisValue;
            }

            foreach (double value in yValues)
            {
                if (value > maxValue)
                {
                    maxValue = value;
                }
            }

            return maxValue;
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        public double GetMin(List<ChartDataItem> chartDataItems)
        {
            double minValue;
            List<double> yValues;

            if (this.IsResult2Selected)
            {
                yValues = chartDataItems.Select(item => item.YaxisValue2).ToList();
                // This throws on an empty list. Seeding with the first value means a list of only
                // positive values does not return 0.
                minValue = chartDataItems.First().YaxisValue2;
            }
            else
            {
                yValues = chartDataItems.Select(item => item.YaxisValue).ToList();
                minValue = chartDataItems.First().YaxisValue;
            }

            foreach (double value in yValues)
            {
                if (value < minValue)
                {
                    minValue = value;
                }
            }

            return minValue;
        }

        /// <summary>
        /// Gets the mean.
        /// </summary>
        /// <param name="sum">The sum.</param>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        public double GetMean(double sum, List<ChartDataItem> chartDataItems)
        {
            return 0;
        }

        /// <summary>
        /// Gets the standard deviation.
        /// </summary>
        /// <param name="mean">The mean.</param>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        public double GetStandardDeviation(double mean, List<ChartDataItem> chartDataItems)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Gets the Result1ColumnHeader.
        /// </summary>
        /// <value>
        /// The column header string for Result1.
        /// </value>
        public string Result1ColumnHeader => this.Resources.Resource0090;

        /// <summary>
        /// Result2ColumnHeader.
        /// </summary>
        /// <value>
        /// The column header string for whatever Result2 is.
        /// </value>
        public string Result2ColumnHeader => this.Resources.Resource0286;

        /// <summary>
        /// Returns whether Percentage Zone is allowed.
        /// </summary>
        public bool IsPercentageZonesAllowed => true;

        /// <summary>
        /// Prepares the std deviation chart data items.
        /// </summary>
        /// <param name="maxSD1">The maximum sd1.</param>
        /// <param name="minSD1">The minimum sd1.</param>
        /// <param name="maxSD2">The maximum sd2.</param>
        /// <param name="minSD2">The minimum sd2.</param>
        /// <param name="chartDataItems">Chart Plotting Data Items.</param>
        /// <returns></returns>
        public IEnumerable<ChartDataItem> PrepareStandardDeviationDataItems(double maxSD1, double minSD1, double maxSD2, double minSD2, List<ChartDataItem> chartDataItems)
        {
            return null;
        }
    }
}
