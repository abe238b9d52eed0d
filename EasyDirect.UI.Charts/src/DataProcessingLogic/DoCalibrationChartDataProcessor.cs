/*
 * Turns calibration measurement records into chart points that carry two values each, slope
 * percentage and offset, plus the colour legend and summary values the chart asks for. The
 * constructor keeps only records whose ids pass the filter, newest first, and separately
 * materialises the selected subset. PrepareChartDataItems fills the shared point list and the
 * colour mapping, and GetChartPlottingDataItems and GetColorMapping read them, so it must run
 * first. IsResult2Selected switches unit, minimum and maximum between the offset series and the
 * slope series. SetSelectedDataIds can later replace the selection.
 */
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
    public class DoCalibrationChartDataProcessor : IChartDataProcessor
    {
        #region protected member fields

        private readonly MeasurementTypes measurementType;
        private readonly MeasurementModes measurementMode;
        /// <summary>
        /// Lookup from instrument id to serial number and friendly name for colouring points; ids
        /// missing from it are tolerated and yield null names.
        /// </summary>
        private readonly Dictionary<Guid, InstrumentDetailsDto> instrumentDetails;

        #endregion

        #region private member fields

        private IEnumerable<PhBaseInstrumentDataDto> data;
        private List<Guid> selectedDataIds;
        private List<PhBaseInstrumentDataDto> selectedData;
        /// <summary>
        /// Shared state: colours assigned per instrument during PrepareChartDataItems are read back
        /// through ColorMapping when the legend is built.
        /// </summary>
        private readonly ChartColorRandomizer chartColorRandomizer = new ChartColorRandomizer();
        /// <summary>
        /// Stays null until PrepareChartDataItems runs; GetChartPlottingDataItems depends on it.
        /// </summary>
        private List<ChartDataItem> chartGridDataList;

        #endregion

        #region protected member properties

        public IEnumerable<PhBaseInstrumentDataDto> Data => data;

        #endregion

        #region constructor and destructor

        public DoCalibrationChartDataProcessor
            (IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds,
            IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes,
            Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            var tmpList = instrumentData.ToList();
            // Left as a deferred query, so every enumeration of Data re-runs the filter and the
            // newest-first sort over the copied list.
            data = tmpList.Where(dto => filteredDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
            // Unlike data, the selection is materialised once and only changes through
            // SetSelectedDataIds.
            this.selectedData = data.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
            this.selectedDataIds = selectedDataIds.ToList();
            this.measurementType = measurementType;
            this.measurementMode = measurementModes;
            this.instrumentDetails = instrumentDetails;
            IsResultSelectionAvailable = true;
        }

        #endregion

        #region public member properties

        public bool CanPlotChart()
        {
            // Charts are refused above 5000 filtered records; exactly 5000 is still allowed.
            return Data.Count() <= 5000;
        }

        public bool IsEmptyValuesSelected()
        {
            // Every filtered record must be a CalibrationInstrumentDataDto, otherwise the cast
            // throws while the list is built.
            var data1 = Data.Cast<CalibrationInstrumentDataDto>().ToList();
            foreach(var calibrationData in data1)
            {
                // A value counts as empty when it is null, empty or holds the "--" placeholder.
                // The first such slope or offset returns true, and an empty data set returns
                // false.
                if (string.IsNullOrEmpty(calibrationData.SlopePercentage) || calibrationData.SlopePercentage.Contains("--") ||
                    string.IsNullOrEmpty(calibrationData.Offset) || calibrationData.Offset.Contains("--"))
                {
                    return true;
                }
            }

            return false;
        }

        public MeasurementTypes MeasurementType => measurementType;

        public MeasurementModes MeasurementMode => measurementMode;

        public bool IsResultSelectionAvailable { get; set; }

        public bool IsResult2Selected { get; set; }

        public bool CanPlotStatistics()
        {
            // Statistics need at least four filtered records.
            return Data.Count() > 3;
        }

        public LocalizedResources Resources => LocalizationService.Instance.Resources;

        public bool AreUnitsSame()
        {
            var data1 = Data.Cast<CalibrationInstrumentDataDto>().ToList();
            var firstValue = data1.FirstOrDefault()?.OffsetUnit;
            // An empty set counts as uniform. A null first unit passes only if every unit is null.
            var firstUnitSame = data1.Any() ? data1.All(dto => dto.OffsetUnit == firstValue) : true;
            var secondValue = data1.FirstOrDefault()?.SlopePercentageUnit;
            var secondUnitSame = data1.Any() ? data1.All(dto => dto.SlopePercentageUnit == secondValue) : true;
            return firstUnitSame && secondUnitSame;
        }

        public bool AreLimitsAvailable()
        {
            return false;
        }

        public bool IsLowerLimitsEnabled()
        {
            return false;
        }

        public bool IsUpperLimitsEnabled()
        {
            return false;
        }

        public double GetUpperLimit()
        {
            return "0".GetDoubleValue();
        }

        public double GetLowerLimit()
        {
            return "0".GetDoubleValue();
        }

        #endregion

        #region public member methods

        public IEnumerable<ChartDataItem> PrepareChartDataItems()
        {
            chartGridDataList = new List<ChartDataItem>();
            var childInstruments = Data.Cast<CalibrationInstrumentDataDto>().ToList();
            // Only records with an empty ChildInstrumentDataId become points; child records are
            // skipped.
            var parentInstruments = childInstruments.Where(dto => dto.ChildInstrumentDataId.Equals(Guid.Empty)).ToList();
            var toCount = parentInstruments.Count;
            foreach (var parentInstrumentData in parentInstruments)
            {
                InstrumentDetailsDto parentInstrument = null;
                if (instrumentDetails.ContainsKey(parentInstrumentData.InstrumentId))
                {
                    parentInstrument = instrumentDetails[parentInstrumentData.InstrumentId];
                }

                var chartDataItem = new ChartDataItem();
                // X positions count down over the newest-first list. With three parent records the
                // newest gets 3, the next 2 and the oldest 1, so time runs left to right.
                chartDataItem.XaxisValue = toCount--;
                // Text that does not parse under the invariant culture is plotted at 0, while the
                // display fields below keep the raw text. A "--" slope is plotted at 0 but shown
                // as "--".
                chartDataItem.YaxisValue = double.TryParse(parentInstrumentData.SlopePercentage, NumberStyles.Any, CultureInfo.InvariantCulture, out var aValue) ? aValue : 0;
                chartDataItem.YaxisValue2 = double.TryParse(parentInstrumentData.Offset, NumberStyles.Any, CultureInfo.InvariantCulture, out var yValue2) ? yValue2 : 0;
                chartDataItem.YaxisDisplayValue = parentInstrumentData.SlopePercentage;
                chartDataItem.Yaxis2DisplayValue = parentInstrumentData.Offset;
                chartDataItem.InstrumentId = parentInstrumentData.InstrumentId;
                chartDataItem.InstrumentDataId = parentInstrumentData.InstrumentDataId;
                chartDataItem.DisplayUnit = parentInstrumentData.SlopePercentageUnit;
                chartDataItem.DisplayUnit2 = parentInstrumentData.OffsetUnit;
                // The colour is keyed by instrument id, so every point from one instrument shares
                // one colour and one legend entry.
                chartDataItem.PointColor = chartColorRandomizer.GetColorForInstrumentId(chartDataItem.InstrumentId,
                    parentInstrument?.SerialNumber, parentInstrument?.InstrumentFriendlyName);

                // The tooltip shows slope, offset and measurement time, and the time is formatted
                // with the configured pattern under the invariant culture.
                var gridToolTips = new List<KeyValuePair<string, string>>()
                {
                    { new KeyValuePair<string, string>(Resources.Resource0090, parentInstrumentData.SlopePercentage) },
                    { new KeyValuePair<string, string>(Resources.Resource0286, parentInstrumentData.Offset) },
                    { new KeyValuePair<string, string>(Resources.Resource0051, parentInstrumentData.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture)) },
                };
                chartDataItem.GridToolTip = gridToolTips;
                chartGridDataList.Add(chartDataItem);
            }

            return chartGridDataList;
        }

        public IEnumerable<ChartDataItem> GetChartPlottingDataItems()
        {
            // Filters against selectedDataIds, so after SetSelectedDataIds the plotted points
            // follow the new ids without the points being rebuilt.
            return chartGridDataList.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).ToList();
        }

        public IEnumerable<CustomLegendItem> GetColorMapping(List<ChartDataItem> chartDataItems)
        {
            // Maps instrument id to a pair of legend text and colour, filled as points were
            // coloured.
            var  colorMapping = chartColorRandomizer.ColorMapping;
            var calibrationSelectedData = selectedData.Cast<CalibrationInstrumentDataDto>().ToList();
            var listOfCustomLegend = new List<CustomLegendItem>();
            var tmpList = new List<Guid>();
            // Collects the instrument ids of the given points that are also in the current
            // selection. Duplicates are harmless because they are only used for membership tests.
            foreach (var data in chartDataItems)
            {
                var calibrationData = calibrationSelectedData.FirstOrDefault(w => w.InstrumentDataId == data.InstrumentDataId);
                if (calibrationData != null)
                {
                    tmpList.Add(calibrationData.InstrumentId);
                }
            }

            // Legend entries follow the mapping's order and appear once per instrument, however
            // many of its points are shown.
            foreach (var colorItem in colorMapping)
            {
                if (tmpList.Contains(colorItem.Key))
                {
                    var (item1, item2) = colorItem.Value;
                    listOfCustomLegend.Add(new CustomLegendItem() { Text = item1, MarkerBrush = new SolidColorBrush(item2) });
                }
            }

            return listOfCustomLegend;
        }

        public string GetUnitForPlotting()
        {
            if(IsResult2Selected)
            {
                // The unit comes from the newest selected record, and the selection must not be
                // empty, or First throws.
                return selectedData.Cast<CalibrationInstrumentDataDto>().First().OffsetUnit;
            }

            return selectedData.Cast<CalibrationInstrumentDataDto>().First().SlopePercentageUnit;
        }

        public void SetSelectedDataIds(IEnumerable<Guid> selectedIds)
        {
            var tmpList= selectedIds.ToList();
            this.selectedDataIds = tmpList;
            // The selection is drawn from the filtered data, so ids outside the filter stay in
            // selectedDataIds but get no record here.
            selectedData = data.Where(dto => tmpList.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime).ToList();
        }

        public double GetSum(List<ChartDataItem> chartDataItems)
        {
            //The sum is not available for this type of chart
            return 0;
        }

        public double GetMax(List<ChartDataItem> chartDataItems)
        {
            List<double> yValues;
            double maxValue;
            if (IsResult2Selected)
            {
                yValues = chartDataItems.Select(item => item.YaxisValue2).ToList();
                // The list must be non-empty because First throws otherwise. The first value seeds
                // the scan; for 2.5, -1 and 4 the loop returns 4.
                maxValue = chartDataItems.First().YaxisValue2;
            }
            else
            {
                yValues = chartDataItems.Select(item => item.YaxisValue).ToList();
                maxValue = chartDataItems.First().YaxisValue;
            }
            
            foreach (var yValue in yValues)
            {
                if (yValue > maxValue)
                {
                    maxValue = yValue;
                }
            }

            return maxValue;
        }

        public double GetMin(List<ChartDataItem> chartDataItems)
        {
            List<double> yValues;
            double minValue;
            if (IsResult2Selected)
            {
                yValues = chartDataItems.Select(item => item.YaxisValue2).ToList();
                // Mirrors GetMax with the comparison reversed. For 2.5, -1 and 4 the result is -1,
                // and an empty list throws here too.
                minValue = chartDataItems.First().YaxisValue2;
            }
            else
            {
                yValues = chartDataItems.Select(item => item.YaxisValue).ToList();
                minValue = chartDataItems.First().YaxisValue;
            }
            foreach (var yValue in yValues)
            {
                if (yValue < minValue)
                {
                    minValue = yValue;
                }
            }

            return minValue;
        }

        public double GetMean(double sum, List<ChartDataItem> chartDataItems)
        {
            //The mean is not available for this type of chart
            return 0;
        }

        public double GetStandardDeviation(double mean, List<ChartDataItem> chartDataItems)
        {
            //The standard deviation is not available for this type of chart
            return 0;
        }

        /// <summary>
        /// Uses the same resource labels as the slope and offset tooltip entries, so the column
        /// headers match the tooltips.
        /// </summary>
        public string Result1ColumnHeader => Resources.Resource0090;

        public string Result2ColumnHeader => Resources.Resource0286;

        /// <summary>
        /// Percentage zones are not offered for calibration charts.
        /// </summary>
        public bool IsPercentageZonesAllowed => false;

        public IEnumerable<ChartDataItem> PrepareStandardDeviationDataItems(double maxSD1, double minSD1, double maxSD2, double minSD2, List<ChartDataItem> chartDataItems)
        {
            // No standard deviation bands are built, and the result is null rather than an empty
            // sequence.
            return null;
        }

        #endregion
    }
}
