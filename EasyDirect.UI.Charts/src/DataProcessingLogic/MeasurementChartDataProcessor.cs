/*
 * Builds chart and grid data for single-result measurements. It keeps two descending-by-date
 * views: every record that passes the filter, and the subset whose ids are selected.
 * PrepareChartDataItems turns every filtered record into a numbered, coloured point with a tooltip
 * and caches the list. GetChartPlottingDataItems then keeps only the selected points, and
 * GetColorMapping builds legend entries for the instruments those points came from. Limits and
 * units are read from the newest selected record, and the statistics helpers work on whatever item
 * list they are given.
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

namespace EasyDirect.UI.Charts.DataProcessingLogic;

public class MeasurementChartDataProcessor : IChartDataProcessor
{
    /// <summary>
    /// Assigns each instrument a colour and records it in ColorMapping, which GetColorMapping later
    /// reads for the legend.
    /// </summary>
    private readonly ChartColorRandomizer chartColorRandomizer = new();
    private readonly IEnumerable<PhBaseInstrumentDataDto> data;
    private readonly MeasurementTypes measurementType;
    private readonly MeasurementModes measurementMode;
    private readonly Dictionary<Guid, InstrumentDetailsDto> instrumentDetails;
    private IEnumerable<Guid> selectedDataIds;
    private IEnumerable<PhBaseInstrumentDataDto> selectedData;
    /// <summary>
    /// Cached by PrepareChartDataItems; GetChartPlottingDataItems filters this list, so
    /// PrepareChartDataItems must run first.
    /// </summary>
    private List<ChartDataItem> chartGridDataList;

    public MeasurementChartDataProcessor(IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds, IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
    {
        // Deferred LINQ queries: both are re-evaluated against the given sequences on every
        // enumeration. selectedData is derived from data, so a selected id that fails the filter
        // is dropped.
        data = instrumentData.Where(dto => filteredDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
        selectedData = this.data.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
        this.selectedDataIds = selectedDataIds;
        this.measurementType = measurementType;
        measurementMode = measurementModes;
        this.instrumentDetails = instrumentDetails;
    }

    public IEnumerable<PhBaseInstrumentDataDto> Data => data;

    public bool CanPlotChart()
    {
        // Counts every filtered record, not only the selected ones; more than 5000 disables
        // plotting.
        return Data.Count() <= 5000;
    }

    public bool IsEmptyValuesSelected()
    {
        // Scans all filtered records and returns true at the first result that is empty or
        // contains "--"; such results parse to 0 when points are built.
        foreach (var dto in Data.Cast<MeasurementInstrumentDataDto>().ToList())
        {
            if (string.IsNullOrEmpty(dto.Result) || dto.Result.Contains("--"))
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

    public LocalizedResources Resources => LocalizationService.Instance.Resources;

    public bool AreUnitsSame()
    {
        var results = Data.Cast<MeasurementInstrumentDataDto>().ToList();
        var firstUnit = results.FirstOrDefault()?.ResultUnit;
        // An empty list counts as same units; null units compare equal to each other.
        return (!results.Any() || results.All(dto => dto.ResultUnit == firstUnit));
    }

    public bool AreLimitsAvailable()
    {
        // Needs at least one selected record, since First throws on an empty sequence. The newest
        // selected record decides; multi-method records answer from their limit strings, others
        // from the ResultLimit flag, matched to "YES" ignoring case.
        if (selectedData.First() is MultiMethodMeasurementDataDto multiMethodMeasurement)
        {
            return !string.IsNullOrEmpty(multiMethodMeasurement.UpperLimit) || !string.IsNullOrEmpty(multiMethodMeasurement.LowerLimit);
        }

        return selectedData.Cast<MeasurementInstrumentDataDto>().First().ResultLimit?.Equals("YES", StringComparison.OrdinalIgnoreCase) ?? false;
    }

    public bool IsLowerLimitsEnabled()
    {
        if (selectedData.First() is MultiMethodMeasurementDataDto multiMethodMeasurement)
        {
            return !string.IsNullOrEmpty(multiMethodMeasurement.LowerLimit);
        }

        return selectedData.Cast<MeasurementInstrumentDataDto>().First().IsLowerLimitEnabled;
    }

    public bool IsUpperLimitsEnabled()
    {
        if (selectedData.First() is MultiMethodMeasurementDataDto multiMethodMeasurement)
        {
            return !string.IsNullOrEmpty(multiMethodMeasurement.UpperLimit);
        }

        return selectedData.Cast<MeasurementInstrumentDataDto>().First().IsUpperLimitEnabled;
    }

    public double GetUpperLimit()
    {
        // FirstOrDefault yields null when nothing is selected, and that null is passed straight to
        // the converter.
        return StringToNumberConverter.GetDoubleValue(selectedData.Cast<MeasurementInstrumentDataDto>().FirstOrDefault()?.UpperLimit);
    }

    public double GetLowerLimit()
    {
        return StringToNumberConverter.GetDoubleValue(selectedData.Cast<MeasurementInstrumentDataDto>().FirstOrDefault()?.LowerLimit);
    }

    public IEnumerable<ChartDataItem> PrepareChartDataItems()
    {
        chartGridDataList = [];

        var selectedMeasurements = Data.Cast<MeasurementInstrumentDataDto>().ToList();

        // Counted down as points are built. Data is newest first, so with 3 records the newest
        // gets X = 3 and the oldest X = 1.
        var measurementCount = selectedMeasurements.Count;

        foreach (var dto in selectedMeasurements)
        {
            InstrumentDetailsDto instrumentDetails = null;
            // Instruments missing from the details dictionary still get a colour, with null serial
            // number and friendly name.
            if (this.instrumentDetails.ContainsKey(dto.InstrumentId))
            {
                instrumentDetails = this.instrumentDetails[dto.InstrumentId];
            }

            var item = new ChartDataItem
            {
                XaxisValue = measurementCount--,
                YaxisValue = double.TryParse(dto.Result, NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : 0,
                YaxisDisplayValue = dto.Result,
                SampleId = dto.SampleId,
                InstrumentId = dto.InstrumentId,
                InstrumentDataId = dto.InstrumentDataId,
                DisplayUnit = dto.ResultUnit,
                PointColor = chartColorRandomizer.GetColorForInstrumentId(dto.InstrumentId, instrumentDetails?.SerialNumber, instrumentDetails?.InstrumentFriendlyName)
            };

            var tooltipData = new List<KeyValuePair<string, string>>
            {
                new(Resources.Resource0061, dto.SampleId),
                new(Resources.Resource0059, dto.Result),
                new(Resources.Resource0051, dto.MeasurementDateTime.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture))
            };

            item.GridToolTip = tooltipData;

            chartGridDataList.Add(item);
        }

        return chartGridDataList;
    }

    public IEnumerable<ChartDataItem> GetChartPlottingDataItems()
    {
        // Returns a materialised list, so later selection changes do not alter it.
        return chartGridDataList.Where(dto => selectedDataIds.Contains(dto.InstrumentDataId)).ToList();
    }

    public IEnumerable<CustomLegendItem> GetColorMapping(List<ChartDataItem> chartDataItems)
    {
        // Legend entries follow the colour map's own order, one per instrument, however many
        // points it has.
        var colorMapping = chartColorRandomizer.ColorMapping;

        var selectedMeasurementDataList = selectedData.Cast<MeasurementInstrumentDataDto>().ToList();

        var items = new List<CustomLegendItem>();

        var instruments = new List<Guid>();

        foreach (var data in chartDataItems)
        {
            // Points whose record is not in the current selection add no instrument to the legend.
            var dto = selectedMeasurementDataList.FirstOrDefault(w => w.InstrumentDataId == data.InstrumentDataId);
            if (dto != null)
            {
                instruments.Add(dto.InstrumentId);
            }
        }

        foreach (var item in colorMapping)
        {
            if (instruments.Contains(item.Key))
            {
                var (serialNumber, color) = item.Value;
                items.Add(new CustomLegendItem { Text = serialNumber, MarkerBrush = new SolidColorBrush(color) });
            }
        }

        return items;
    }

    public string GetUnitForPlotting()
    {
        // Uses the newest selected record's unit; throws if nothing is selected.
        return selectedData.Cast<MeasurementInstrumentDataDto>().First().ResultUnit;
    }

    public void SetSelectedDataIds(IEnumerable<Guid> selectedIds)
    {
        // Copied to a list so that later changes to the caller's sequence do not shift the
        // selection queries.
        var dataIds = selectedIds.ToList();
        this.selectedDataIds = dataIds;
        this.selectedData = data.Where(dto => dataIds.Contains(dto.InstrumentDataId)).OrderByDescending(dto => dto.MeasurementDateTime);
    }

    /// <summary>
    /// Only one result column; the second header is empty.
    /// </summary>
    public string Result1ColumnHeader => Resources.Resource0059;

    public string Result2ColumnHeader => string.Empty;

    public bool IsPercentageZonesAllowed => false;

    public double GetMax(List<ChartDataItem> chartDataItems)
    {
        var values = chartDataItems.Select(item => item.YaxisValue).ToList();
        // Seeded with the first item, so an empty list throws instead of returning a default.
        var result = chartDataItems.First().YaxisValue;

        foreach (var value in values)
        {
            if (value > result)
            {
                result = value;
            }
        }

        return result;
    }

    public double GetMin(List<ChartDataItem> chartDataItems)
    {
        var values = chartDataItems.Select(item => item.YaxisValue).ToList();
        var result = chartDataItems.First().YaxisValue;

        foreach (var value in values)
        {
            if (value < result)
            {
                result = value;
            }
        }

        return result;
    }

    public double GetSum(List<ChartDataItem> chartDataItems)
    {
        var result = 0d;

        foreach (var dto in chartDataItems)
        {
            result += dto.YaxisValue;
        }

        return result;
    }

    public double GetMean(double sum, List<ChartDataItem> chartDataItems)
    {
        // An empty list gives 0/0, which is NaN for doubles.
        return sum / chartDataItems.Count;
    }

    public double GetStandardDeviation(double mean, List<ChartDataItem> chartDataItems)
    {
        var values = new List<double>();
        foreach (var chartDataItem in chartDataItems)
        {
            values.Add(chartDataItem.YaxisValue);
        }

        // Population deviation, dividing by N. For 2, 4, 6 the mean is 4, and the squared gaps 4,
        // 0, 4 average 8/3, so the result is about 1.63.
        if (values.Count > 0)
        {
            return Math.Sqrt(values.Average(v => (v - mean) * (v - mean)));
        }

        return 0;
    }

    public bool CanPlotStatistics()
    {
        // Counts selected records that also pass the filter; fewer than 3 disables statistics.
        return selectedData.Count() >= 3;
    }

    public IEnumerable<ChartDataItem> PrepareStandardDeviationDataItems(double maxSD1, double minSD1, double maxSD2, double minSD2, List<ChartDataItem> chartDataItems)
    {
        return null;
    }
}
