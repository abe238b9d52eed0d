/*
 * Backs a modal statistics chart dialog. It loads plot items from IChartDataProcessor, works out
 * summary statistics (count, sum, min, max, range, mean, absolute and relative standard deviation,
 * and ±1/±2 standard deviation bands), sets the axis limits and offers export to an image file or
 * the clipboard. The constructor loads the data, sets the defaults and runs
 * CalculateAndApplyStatistics. That method validates first, then fills the bound properties, then
 * calls SetMinMaxLimitValues, then sends RefreshChartMessage. Property setters raise change
 * notifications; changing the chart type or turning zoom off triggers a recalculation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Charts.DataProcessingLogic;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;
using System.IO;
using DevExpress.Xpf.Printing;

namespace EasyDirect.UI.PH.ViewModel.Charts
{
    /// <summary>
    /// View model for the modal chart window. Every value shown in the statistics panel and every
    /// chart limit is a bound property set from CalculateAndApplyStatistics or
    /// SetMinMaxLimitValues.
    /// </summary>
    public class StatisticsChartWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        #region Private Member

        private readonly IDialogService dialogService;
        private readonly IChartDataProcessor chartDataProcessor;
        private bool? dialogResult;
        private string chartTitle;
        private ChartTypes selectedChartType;
        private bool isLineChart;
        private bool isBarChart;
        private bool enableLegend;
        private bool enableZoom;
        private int numberOfSamples;
        private double sum;
        private double min;
        private double max;
        private double minMaxDiff;
        private double absoluteStandardDeviation;
        private double relativeStandardDeviation;
        private double meanValue;
        private double minSd1Value;
        private double maxSd1Value;
        private double minSd2Value;
        private double maxSd2Value;
        private bool isMeanVisible;
        private bool isMinSd1Visible;
        private bool isMaxSd1Visible;
        private bool isMinSd2Visible;
        private bool isMaxSd2Visible;
        private double yMinValue;
        private double yMaxValue;
        private double xMinValue;
        private double xMaxValue;
        private string resultColumnHeader;
        private string unitForPlotting;
        private string yaxisTitle;
        private bool isError;
        private bool isWarning;
        private bool isChartEnabled;
        private ObservableCollection<string> validationResultMessages;

        #endregion

        #region Properties

        /// <summary>
        /// The items the statistics and limits are computed from. Every calculation passes a fresh
        /// ToList copy of this collection to the processor rather than the collection itself.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartPlottingData { get; set; }

        /// <summary>
        /// Filled from PrepareChartDataItems in the constructor; none of the calculations in this
        /// class read it.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartData { get; set; }

        /// <summary>
        /// Legend entries from the processor's color mapping of ChartPlottingData; refilled in
        /// place on each recalculation.
        /// </summary>
        public ObservableCollection<CustomLegendItem> ChartLegendColorMap { get; set; }

        public List<FormatEnumHelper> ChartTypeCollection => EnumToLocalizationHelper.GetChartTypes();

        public string ChartTitle
        {
            get => chartTitle;
            set
            {
                chartTitle = value;
                OnPropertyChanged(nameof(ChartTitle));
            }
        }

        public ChartTypes SelectedChartType
        {
            get => selectedChartType;
            set
            {
                selectedChartType = value;
                // Only the two handled values change the flags; any other ChartTypes value leaves
                // IsLineChart and IsBarChart as they were.
                switch (selectedChartType)
                {
                    case ChartTypes.BarChart:
                        IsLineChart = false;
                        // IsBarChart is set after IsLineChart because its setter recalculates the
                        // Y limits, and bar mode forces zero into the range.
                        IsBarChart = true;
                        break;
                    case ChartTypes.LineChart:
                        IsLineChart = true;
                        IsBarChart = false;
                        break;
                }

                OnPropertyChanged(nameof(SelectedChartType));
            }
        }

        public bool IsLineChart
        {
            get => isLineChart;
            set
            {
                isLineChart = value;
                OnPropertyChanged(nameof(IsLineChart));
            }
        }

        public bool IsBarChart
        {
            get => isBarChart;
            set
            {
                isBarChart = value;
                // Runs after the field is stored because SetMinMaxLimitValues reads IsBarChart to
                // decide whether to include zero.
                SetMinMaxLimitValues();
                OnPropertyChanged(nameof(IsBarChart));
            }
        }

        public bool EnableLegend
        {
            get => enableLegend;
            set
            {
                enableLegend = value;
                OnPropertyChanged(nameof(EnableLegend));
            }
        }

        public bool EnableZoom
        {
            get => enableZoom;
            set
            {
                // Turning zoom off recomputes statistics and limits before the flag is stored.
                // Turning zoom on does not recompute.
                if (!value)
                {
                    CalculateAndApplyStatistics();
                }

                enableZoom = value;
                OnPropertyChanged(nameof(EnableZoom));
            }
        }

        public int NumberOfSamples
        {
            get => numberOfSamples;
            set
            {
                numberOfSamples = value;
                OnPropertyChanged(nameof(NumberOfSamples));
            }
        }

        public double Sum
        {
            get => sum;
            set
            {
                sum = value;
                OnPropertyChanged(nameof(Sum));
            }
        }

        public double Min
        {
            get => min;
            set
            {
                min = value;
                OnPropertyChanged(nameof(Min));
            }
        }

        public double Max
        {
            get => max;
            set
            {
                max = value;
                OnPropertyChanged(nameof(Max));
            }
        }

        public double MinMaxDiff
        {
            get => minMaxDiff;
            set
            {
                minMaxDiff = value;
                OnPropertyChanged(nameof(MinMaxDiff));
            }
        }

        public double AbsoluteStandardDeviation
        {
            get => absoluteStandardDeviation;
            set
            {
                absoluteStandardDeviation = value;
                OnPropertyChanged(nameof(AbsoluteStandardDeviation));
            }
        }

        /// <summary>
        /// Relative standard deviation in percent, rounded to two decimals. The property name is
        /// kept as spelled because bindings refer to it.
        /// </summary>
        public double RelatveStandardDeviation
        {
            get => relativeStandardDeviation;
            set
            {
                relativeStandardDeviation = value;
                OnPropertyChanged(nameof(RelatveStandardDeviation));
            }
        }

        public double MeanValue
        {
            get => meanValue;
            set
            {
                meanValue = value;
                OnPropertyChanged(nameof(MeanValue));
            }
        }

        /// <summary>
        /// Mean minus one standard deviation; the other three band values follow the same pattern
        /// with plus and/or two deviations.
        /// </summary>
        public double MinSd1Value
        {
            get => minSd1Value;
            set
            {
                minSd1Value = value;
                OnPropertyChanged(nameof(MinSd1Value));
            }
        }

        public double MaxSd1Value
        {
            get => maxSd1Value;
            set
            {
                maxSd1Value = value;
                OnPropertyChanged(nameof(MaxSd1Value));
            }
        }

        public double MinSd2Value
        {
            get => minSd2Value;
            set
            {
                minSd2Value = value;
                OnPropertyChanged(nameof(MinSd2Value));
            }
        }

        public double MaxSd2Value
        {
            get => maxSd2Value;
            set
            {
                maxSd2Value = value;
                OnPropertyChanged(nameof(MaxSd2Value));
            }
        }

        /// <summary>
        /// Besides showing the mean line, this flag decides whether the two-deviation bands widen
        /// the Y range in SetMinMaxLimitValues.
        /// </summary>
        public bool IsMeanLineVisible
        {
            get => isMeanVisible;
            set
            {
                isMeanVisible = value;
                OnPropertyChanged(nameof(IsMeanLineVisible));
            }
        }

        public bool IsMinSd1Visible
        {
            get => isMinSd1Visible;
            set
            {
                isMinSd1Visible = value;
                OnPropertyChanged(nameof(IsMinSd1Visible));
            }
        }

        public bool IsMaxSd1Visible
        {
            get => isMaxSd1Visible;
            set
            {
                isMaxSd1Visible = value;
                OnPropertyChanged(nameof(IsMaxSd1Visible));
            }
        }

        public bool IsMinSd2Visible
        {
            get => isMinSd2Visible;
            set
            {
                isMinSd2Visible = value;
                OnPropertyChanged(nameof(IsMinSd2Visible));
            }
        }

        public bool IsMaxSd2Visible
        {
            get => isMaxSd2Visible;
            set
            {
                isMaxSd2Visible = value;
                OnPropertyChanged(nameof(IsMaxSd2Visible));
            }
        }

        /// <summary>
        /// The lower Y limit, padded 15% of the data span below the lowest value in
        /// SetMinMaxLimitValues; YMaxValue is padded the same way above.
        /// </summary>
        public double YMinValue
        {
            get => yMinValue;
            set
            {
                yMinValue = value;
                OnPropertyChanged(nameof(YMinValue));
            }
        }

        public double YMaxValue
        {
            get => yMaxValue;
            set
            {
                yMaxValue = value;
                OnPropertyChanged(nameof(YMaxValue));
            }
        }

        /// <summary>
        /// Fixed at 1 on recalculation, with XMaxValue set to the largest XaxisValue. Neither is
        /// touched when there is no plotted data.
        /// </summary>
        public double XMinValue
        {
            get => xMinValue;
            set
            {
                xMinValue = value;
                OnPropertyChanged(nameof(XMinValue));
            }
        }

        public double XMaxValue
        {
            get => xMaxValue;
            set
            {
                xMaxValue = value;
                OnPropertyChanged(nameof(XMaxValue));
            }
        }

        /// <summary>
        /// When not blank, it is appended in square brackets to the Y axis title.
        /// </summary>
        public string UnitForPlotting
        {
            get => unitForPlotting;
            set
            {
                unitForPlotting = value;
                OnPropertyChanged(nameof(UnitForPlotting));
            }
        }

        public string ResultColumnHeader
        {
            get => resultColumnHeader;
            set
            {
                resultColumnHeader = value;
                OnPropertyChanged(nameof(ResultColumnHeader));
            }
        }

        public string YaxisTitle
        {
            get => yaxisTitle;
            set
            {
                yaxisTitle = value;
                OnPropertyChanged(nameof(YaxisTitle));
            }
        }

        public bool IsError
        {
            get => isError;
            set
            {
                isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        public bool IsWarning
        {
            get => isWarning;
            set
            {
                isWarning = value;
                OnPropertyChanged(nameof(IsWarning));
            }
        }

        public bool IsChartEnabled
        {
            get => isChartEnabled;
            set
            {
                isChartEnabled = value;
                OnPropertyChanged(nameof(IsChartEnabled));
            }
        }

        /// <summary>
        /// Cleared at the start of every validation, so it only holds messages from the latest run.
        /// </summary>
        public ObservableCollection<string> ValidationResultMessages
        {
            get => validationResultMessages;
            set
            {
                validationResultMessages = value;
                OnPropertyChanged(nameof(ValidationResultMessages));
            }
        }

        /// <summary>
        /// The RelayCommand to call the Copy to Clipboard action.
        /// </summary>
        /// <value>The copy to clipboard command.</value>
        public RelayCommand<ChartControl> CopyToClipboardCommand { get; private set; }

        /// <summary>
        /// The RelayCommand to call the Save Image action.
        /// </summary>
        /// <value>The save image command.</value>
        public RelayCommand<ChartControl> SaveToImageCommand { get; private set; }

        /// <summary>
        /// The RelayCommand to call the Grid Select Unselect event action.
        /// </summary>
        /// <value>The grid can unselect command.</value>
        public RelayCommand<CanUnselectRowEventArgs> GridCanUnselectCommand { get; private set; }

        /// <summary>
        /// Gets the command to call the calculate statistics action.
        /// </summary>
        /// <value>The Apply command.</value>
        public RelayCommand ApplyCommand { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Takes the data source and dialog service. Both are checked for null through
        /// ContractChecks.Requires, typed with EasyDirectFatalException.
        /// </summary>
        public StatisticsChartWindowViewModel(IChartDataProcessor chartDataProcessor, IDialogService dialogService)
        {
            ContractChecks.Requires<EasyDirectFatalException>(chartDataProcessor != null,
                "chartDataProcessor is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            this.dialogService = dialogService;
            this.chartDataProcessor = chartDataProcessor;

            SaveToImageCommand = new RelayCommand<ChartControl>(ExecuteSaveToImage);
            CopyToClipboardCommand = new RelayCommand<ChartControl>(ExecuteCopyToClipboard);
            ApplyCommand = new RelayCommand(CalculateAndApplyStatistics);
            GridCanUnselectCommand = new RelayCommand<CanUnselectRowEventArgs>(CanUnSelectRow);

            // Each sequence is materialized once with ToList before being wrapped in an observable
            // collection.
            var chartData = this.chartDataProcessor.PrepareChartDataItems().ToList();
            var chartPlottingData = this.chartDataProcessor.GetChartPlottingDataItems().ToList();
            ChartData = new ObservableCollection<ChartDataItem>(chartData);
            ChartPlottingData = new ObservableCollection<ChartDataItem>(chartPlottingData);
            // Built from ChartPlottingData, so that collection must be assigned first.
            ChartLegendColorMap = new ObservableCollection<CustomLegendItem>(
                this.chartDataProcessor.GetColorMapping(ChartPlottingData.ToList()));

            // Must exist before CalculateAndApplyStatistics, because PerformValidations clears it
            // and may add to it.
            ValidationResultMessages = new ObservableCollection<string>();

            //Default selections
            SelectedChartType = ChartTypes.LineChart;
            EnableLegend = true;

            ResultColumnHeader = this.chartDataProcessor.Result1ColumnHeader;

            // Runs last because it depends on the collections, the chart type and the message list
            // created above.
            CalculateAndApplyStatistics();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shared by the constructor, the Apply command and turning zoom off. It validates, fills
        /// every statistic, sets the axis limits, then asks the view to redraw.
        /// </summary>
        private void CalculateAndApplyStatistics()
        {
            // The chart is enabled before validation, so it stays enabled even when validation
            // returns early.
            IsChartEnabled = true;
            // On failure, the previous statistics remain in place, busy state is not set and no
            // refresh message is sent.
            if (!PerformValidations())
            {
                return;
            }

            BusyMessage = Resources.Resource0397;
            IsBusy = true;

            UnitForPlotting = chartDataProcessor.GetUnitForPlotting();
            // A header H with unit mg gives the title "H [mg]"; a blank unit leaves the header
            // alone.
            if (!string.IsNullOrWhiteSpace(UnitForPlotting))
                YaxisTitle = chartDataProcessor.Result1ColumnHeader + " [" + UnitForPlotting
                             + "]";
            else
            {
                YaxisTitle = chartDataProcessor.Result1ColumnHeader;
            }

            if (ChartPlottingData.Count > 0)
            {
                XMinValue = 1;
                XMaxValue = ChartPlottingData.Max(x => x.XaxisValue);
            }

            // Cleared and refilled instead of replaced, so the bound collection instance stays the
            // same.
            ChartLegendColorMap.Clear();
            foreach (CustomLegendItem item in chartDataProcessor.GetColorMapping(ChartPlottingData.ToList()))
            {
                ChartLegendColorMap.Add(item);
            }

            Sum = chartDataProcessor.GetSum(ChartPlottingData.ToList());
            Max = chartDataProcessor.GetMax(ChartPlottingData.ToList());
            Min = chartDataProcessor.GetMin(ChartPlottingData.ToList());
            NumberOfSamples = ChartPlottingData.Count;
            // The range uses the unrounded processor values; for min 2 and max 8 it is 6.
            MinMaxDiff = Max - Min;

            #region Calulate Mean and STD

            // A mean is only computed for two or more samples; a single sample reports a mean of
            // 0.
            if (ChartPlottingData.Count > 1)
            {
                // Rounded to five decimals. The standard deviation below is computed from this
                // rounded mean, not the raw one.
                MeanValue = Math.Round(chartDataProcessor.GetMean(Sum, ChartPlottingData.ToList()), 5);
            }
            else
            {
                MeanValue = 0;
            }

            if (ChartPlottingData.Count > 1)
            {
                AbsoluteStandardDeviation =
                    Math.Round(chartDataProcessor.GetStandardDeviation(MeanValue, ChartPlottingData.ToList()), 5);
                // A zero mean would divide by zero, so the relative value is set to 0 instead.
                // Example: deviation 0.5 and mean 10 give 5.
                if (!MeanValue.Equals(0.0))
                {
                    RelatveStandardDeviation = Math.Round((AbsoluteStandardDeviation / MeanValue) * 100, 2);
                }
                else
                {
                    RelatveStandardDeviation = 0;
                }

                // With mean 10 and deviation 0.5, the bands are 10.5 and 11 above and 9.5 and 9
                // below.
                MaxSd1Value = MeanValue + AbsoluteStandardDeviation;
                MaxSd2Value = MeanValue + 2 * AbsoluteStandardDeviation;
                MinSd1Value = MeanValue - AbsoluteStandardDeviation;
                MinSd2Value = MeanValue - 2 * AbsoluteStandardDeviation;
                IsMeanLineVisible = true;
                IsMaxSd1Visible = true;
                IsMaxSd2Visible = true;
                IsMinSd1Visible = true;
                IsMinSd2Visible = true;
            }
            else
            {
                // With one sample, all band values are zero and every line is hidden, so
                // SetMinMaxLimitValues ignores the bands.
                AbsoluteStandardDeviation = 0;
                RelatveStandardDeviation = 0;
                MaxSd1Value = 0;
                MaxSd2Value = 0;
                MinSd1Value = 0;
                MinSd2Value = 0;
                IsMaxSd1Visible = false;
                IsMaxSd2Visible = false;
                IsMinSd1Visible = false;
                IsMinSd2Visible = false;
                IsMeanLineVisible = false;
            }

            #endregion

            // Must follow the band and visibility assignments, because the limits read
            // MaxSd2Value, MinSd2Value and IsMeanLineVisible.
            SetMinMaxLimitValues();

            IsBusy = false;

            // Tells listeners through the messenger that the chart should redraw with the new
            // values. It is only reached on the successful path.
            MessengerInstance.Send(new RefreshChartMessage());
        }

        /// <summary>
        /// Returns false and posts a warning when nothing is plotted. Otherwise it passes the
        /// plotted InstrumentDataId values to the processor before the statistics are queried.
        /// </summary>
        private bool PerformValidations()
        {
            IsError = false;
            IsWarning = false;
            ValidationResultMessages.Clear();

            var selectedDataIds = ChartPlottingData.Select(dataItem => dataItem.InstrumentDataId).ToList();
            if (!selectedDataIds.Any())
            {
                // With no data, the band lines are hidden and a warning replaces any error state.
                ClearAllLines();
                IsWarning = true;
                ValidationResultMessages.Add(Resources.Resource0463);
                return false;
            }

            // The processor receives the selected ids before any Get call in
            // CalculateAndApplyStatistics.
            chartDataProcessor.SetSelectedDataIds(selectedDataIds);

            return true;
        }

        /// <summary>
        /// Sets the two-deviation values to the one-deviation values and hides the four band lines.
        /// The mean value and mean line visibility are left unchanged.
        /// </summary>
        private void ClearAllLines()
        {
            MaxSd2Value = MaxSd1Value;
            MinSd2Value = MinSd1Value;
            IsMaxSd1Visible = false;
            IsMaxSd2Visible = false;
            IsMinSd1Visible = false;
            IsMinSd2Visible = false;
        }

        /// <summary>
        /// Computes the Y range from the data, widens it to enclose the two-deviation bands when
        /// they are shown, includes zero for bar charts, then pads both ends by 15% of the span.
        /// </summary>
        private void SetMinMaxLimitValues()
        {
            var min = chartDataProcessor.GetMin(ChartPlottingData.ToList());
            var max = chartDataProcessor.GetMax(ChartPlottingData.ToList());

            // Both band values are compared with both ends, so the range encloses both lines
            // whatever their order. Example: data 2..8 with bands 1 and 11 gives 1..11.
            if (IsMeanLineVisible) //Affect chart boundaries only for values that are shown.
            {
                max = Math.Max(max, MaxSd2Value);
                min = Math.Min(min, MaxSd2Value);
                min = Math.Min(min, MinSd2Value);
                max = Math.Max(max, MinSd2Value);
            }

            // Bars are drawn from zero, so zero is pulled into the range. All-negative data moves
            // max to 0, and all-positive data moves min to 0.
            if (IsBarChart)
            {
                if (max < 0)
                    max = 0;
                else if (min > 0)
                    min = 0;
            }

            // Example: range 1..11 gives diff 10, YMaxValue 12.5 and YMinValue -0.5. If all values
            // are equal, diff is 0 and both limits are the same.
            var diff = Math.Abs(max - min);

            YMaxValue = max + (0.15 * diff);
            YMinValue = min - (0.15 * diff);
        }

        /// <summary>
        /// Asks for a target file, then writes the chart image there and confirms success. Any
        /// failure is shown to the user and logged.
        /// </summary>
        private void ExecuteSaveToImage(ChartControl chart)
        {
            try
            {
                // Existing files prompt before being overwritten, and the extension is added from
                // the chosen filter entry when it is missing.
                var dialogSettings = new SaveFileDialogSettings
                {
                    CreatePrompt = false,
                    CheckFileExists = false,
                    OverwritePrompt = true,
                    Filter = "JPEG Image|*.jpg|Bitmap Image|*.bmp|GIF Image|*.gif|PNG Image|*.png",
                    AddExtension = true,
                };

                bool? dialogResult = dialogService.ShowSaveFileDialog(this, dialogSettings);
                // A cancelled or closed dialog returns false or null, so nothing is exported.
                if (dialogResult == true)
                {
                    IsBusy = true;
                    BusyMessage = Resources.Resource0007;

                    chart.ExportToImage(dialogSettings.FileName);
                    IsBusy = false;

                    dialogService.ShowMessageBox(this, Resources.Resource0399,
                        Resources.Resource0001,
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Clears the busy state after reporting, so a failed export does not leave the
                // window busy.
                dialogService.ShowMessageBox(this, ex.Message, Resources.Resource0001, MessageBoxButton.OK,
                    MessageBoxImage.Error);
                Logger.LogError(ex);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Renders the chart into an in-memory image, decodes it as a GDI+ bitmap and places it on
        /// the Windows Forms clipboard.
        /// </summary>
        private void ExecuteCopyToClipboard(ChartControl chartControl)
        {
            Stream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();

                chartControl.ExportToImage(memoryStream);
                // The export leaves the position at the end of the stream; rewinding lets the
                // Bitmap read from the start.
                memoryStream.Seek(0, SeekOrigin.Begin);
                IsBusy = true;
                // If the Bitmap constructor throws, the local still refers to the stream, and the
                // finally block disposes it.
                using (var bmp = new System.Drawing.Bitmap(memoryStream))
                {
                    memoryStream = null; //memoryStream is not disposed by the System.Drawing.Bitmap
                    System.Windows.Forms.Clipboard.SetImage(bmp);
                    // The busy text is updated after the copy, while the window is still marked
                    // busy.
                    BusyMessage = Resources.Resource0398;
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                dialogService.ShowMessageBox(this, ex.Message, Resources.Resource0001, MessageBoxButton.OK,
                    MessageBoxImage.Error);
                Logger.LogError(ex);
                IsBusy = false;
            }
            finally
            {
                // Disposes the stream only when the bitmap was never created from it.
                memoryStream?.Dispose();
            }
        }

        /// <summary>
        /// Refuses to unselect a grid row while ChartPlottingData holds three items or fewer. With
        /// four items a row may be unselected; with three it may not.
        /// </summary>
        private void CanUnSelectRow(CanUnselectRowEventArgs e)
        {
            if (ChartPlottingData.Count <= 3)
            {
                e.CanUnselectRow = false;
            }
            else
            {
                e.CanUnselectRow = true;
            }
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Dialog outcome required by IModalDialogViewModel. Only this class can change it, and
        /// each change raises a change notification.
        /// </summary>
        public bool? DialogResult
        {
            get => dialogResult;
            private set
            {
                dialogResult = value;
                OnPropertyChanged(nameof(DialogResult));
            }
        }
        #endregion
    }
}
