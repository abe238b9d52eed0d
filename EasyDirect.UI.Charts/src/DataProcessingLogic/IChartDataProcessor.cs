/*
 * Declares the contract a chart view uses to turn instrument measurement records into plotted
 * points, limit lines, legend entries and summary statistics, plus a factory that builds such a
 * processor. The factory takes the raw records, the ids that pass the current filter, the ids the
 * user selected, the measurement type and mode, and instrument details keyed by instrument id. The
 * statistics members are chained: GetMean takes the value GetSum returned, and
 * GetStandardDeviation takes that mean, so callers compute them in that order.
 */
using DevExpress.Xpf.Charts;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.CyreNia.Localization;
using System;
using System.Collections.Generic;

namespace EasyDirect.UI.Charts.DataProcessingLogic;

/// <summary>
/// Implementations decide how records map to chart items and which limit, unit and statistics rules
/// apply for one measurement type.
/// </summary>
public interface IChartDataProcessor
{
    IEnumerable<PhBaseInstrumentDataDto> Data { get; }
    MeasurementTypes MeasurementType { get; }
    MeasurementModes MeasurementMode { get; }
    bool IsResultSelectionAvailable { get; set; }
    bool IsResult2Selected { get; set; }
    bool AreUnitsSame();
    bool AreLimitsAvailable();
    IEnumerable<ChartDataItem> PrepareChartDataItems();
    IEnumerable<ChartDataItem> GetChartPlottingDataItems();
    IEnumerable<CustomLegendItem> GetColorMapping(List<ChartDataItem> chartDataItems);
    string GetUnitForPlotting();
    double GetUpperLimit();
    double GetLowerLimit();
    /// <summary>
    /// Replaces the current selection; the members that work on selected data use the new ids from
    /// then on.
    /// </summary>
    void SetSelectedDataIds(IEnumerable<Guid> selectedIds);
    double GetSum(List<ChartDataItem> chartDataItems);
    double GetMax(List<ChartDataItem> chartDataItems);
    double GetMin(List<ChartDataItem> chartDataItems);
    double GetMean(double sum, List<ChartDataItem> chartDataItems);
    double GetStandardDeviation(double mean, List<ChartDataItem> chartDataItems);
    string Result1ColumnHeader { get; }
    string Result2ColumnHeader { get; }
    bool IsPercentageZonesAllowed { get; }
    /// <summary>
    /// The four bounds are passed in by the caller, so it can compute them from GetMean and
    /// GetStandardDeviation first.
    /// </summary>
    IEnumerable<ChartDataItem> PrepareStandardDeviationDataItems(double maxSD1, double minSD1, double maxSD2, double minSD2, List<ChartDataItem> chartDataItems);
    bool CanPlotStatistics();
    bool CanPlotChart();
    bool IsEmptyValuesSelected();
    bool IsLowerLimitsEnabled();
    bool IsUpperLimitsEnabled();
}

public interface IChartDataProcessorFactory
{
    /// <summary>
    /// Builds a processor from all records plus the filter and selection id sets, the measurement
    /// type and mode, and details keyed by instrument id.
    /// </summary>
    IChartDataProcessor GetChartDataProcessor(IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds, IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails);
}
