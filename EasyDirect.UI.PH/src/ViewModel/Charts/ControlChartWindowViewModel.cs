/*
 * Backs a modal control-chart window: it loads chart items, plotting items and legend colors from
 * an IChartDataProcessor, lets the user switch between line and bar charts, and turns the enabled
 * lower and upper warning and action limits into the values that draw limit lines, colored bands
 * and axis ranges. The constructor loads the data, takes any default action limits from the
 * processor and then calls ApplyLimitSettings, which also runs from ApplyCommand and when zoom is
 * switched off. ApplyLimitSettings validates the limit order, reloads limits the user has not
 * edited, and calls SetMinMaxLimitValues to compute the y range, band edges and green strip before
 * sending RefreshChartMessage. The user-entered limits and the separate *Value plot fields are
 * shared state between these steps. The chart can also be exported to an image file or to the
 * clipboard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Enums;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.Charts.DataProcessingLogic;
using EasyDirect.Common.Exceptions;
using EasyDirect.UI.PH.Helpers;

namespace EasyDirect.UI.PH.ViewModel.Charts
{
    public class ControlChartWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        private readonly IDialogService dialogService;
        private readonly IChartDataProcessor chartDataProcessor;
        private bool? dialogResult;
        private string chartTitle;
        private ChartTypes selectedChartType;
        private bool isLineChart;
        private bool isBarChart;
        private bool enableLegend;
        private bool enableZoom;
        private bool enableLowerWarningLimit;
        private bool enableUpperWarningLimit;
        private bool enableLowerActionLimit;
        private bool enableUpperActionLimit;
        /// <summary>
        /// User-entered limits behind the limit editors; AreControlLimitsValid checks these, while
        /// the matching *Value fields hold what is actually drawn.
        /// </summary>
        private double lowerWarningLimit;
        private double upperWarningLimit;
        private double lowerActionLimit;
        private double upperActionLimit;
        /// <summary>
        /// Set to true by the action-limit setters whenever the lower (1) or upper (2) action limit
        /// or its enable flag is written; while false, ApplyLimitSettings replaces that limit with
        /// the one from the chart data processor.
        /// </summary>
        private bool isLimit1Overridden;
        private bool isLimit2Overridden;
        /// <summary>
        /// Shows the mark that the lower (1) or upper (2) action limit came from the processor; any
        /// write to that limit or its enable flag collapses it.
        /// </summary>
        private Visibility limit1FromResultIndication;
        private Visibility limit2FromResultIndication;
        /// <summary>
        /// Plot positions of the limit lines and band edges; for a disabled limit,
        /// SetMinMaxLimitValues fills the value from the data range or the neighboring limit so
        /// each band still has two edges.
        /// </summary>
        private double lowerWarningLimitValue;
        private double upperWarningLimitValue;
        private double lowerActionLimitValue;
        private double upperActionLimitValue;
        /// <summary>
        /// Edges of the green strip; both are 0 when no limit is enabled or the limits are invalid.
        /// </summary>
        private double greenStripMaxValue;
        private double greenStripMinValue;
        /// <summary>
        /// Band color flags, reset in ApplyLimitSettings and set again by SetMinMaxLimitValues and
        /// its helpers from the enabled limits.
        /// </summary>
        private bool isUpperRangeYellow;
        private bool isLowerRangeYellow;
        private bool isUpperRangeGreen;
        private bool isLowerRangeGreen;
        private bool isUpperRangeTransparent;
        private bool isLowerRangeTransparent;
        private bool isLowerWarningLimitLineVisible;
        private bool isUpperWarningLimitLineVisible;
        private bool isLowerActionLimitLineVisible;
        private bool isUpperActionLimitLineVisible;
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

        /// <summary>
        /// ChartPlottingData drives the plot, the axis ranges, the legend and the ids passed to the
        /// processor. These auto-properties raise no change notification, so assigning a new
        /// instance would not reach bindings.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartPlottingData { get; set; }
        public ObservableCollection<ChartDataItem> ChartData { get; set; }
        public ObservableCollection<CustomLegendItem> ChartLegendColorMap { get; set; }
        /// <summary>
        /// Expression-bodied, so a new list is built on each read.
        /// </summary>
        public List<FormatEnumHelper> ChartTypeCollection => EnumToLocalizationHelper.GetChartTypes();
        public string ChartTitle
        {
            get => chartTitle;
            set { chartTitle = value; OnPropertyChanged(nameof(ChartTitle)); }
        }
        /// <summary>
        /// Only BarChart and LineChart update the flags; any other value keeps the previous ones.
        /// IsBarChart is written last in both cases, and its setter recomputes the axis range, so
        /// the recalculation sees the final chart type.
        /// </summary>
        public ChartTypes SelectedChartType
        {
            get => selectedChartType;
            set
            {
                selectedChartType = value;

                switch (selectedChartType)
                {
                    case ChartTypes.BarChart:
                        IsLineChart = false;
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
            set { isLineChart = value; OnPropertyChanged(nameof(IsLineChart)); }
        }
        /// <summary>
        /// Recomputes plot values at once because SetZeroValueForBarChart pulls zero into the y
        /// range only for bar charts. The constructor therefore fills ChartPlottingData before it
        /// sets SelectedChartType.
        /// </summary>
        public bool IsBarChart
        {
            get => isBarChart;
            set
            {
                isBarChart = value;
                SetMinMaxLimitValues();
                OnPropertyChanged(nameof(IsBarChart));
            }
        }
        public bool EnableLegend
        {
            get => enableLegend;
            set { enableLegend = value; OnPropertyChanged(nameof(EnableLegend)); }
        }
        /// <summary>
        /// Switching zoom off reruns ApplyLimitSettings, which recomputes the axis ranges and sends
        /// RefreshChartMessage. It also revalidates the limits, so messages and IsChartEnabled can
        /// change. Because it runs before the field is stored, EnableZoom still reads its old value
        /// during that call.
        /// </summary>
        public bool EnableZoom
        {
            get => enableZoom;
            set
            {
                //Reset chart
                if(!value)
                    ApplyLimitSettings();

                enableZoom = value;
                OnPropertyChanged(nameof(EnableZoom));
            }
        }
        public bool EnableLowerWarningLimit
        {
            get => enableLowerWarningLimit; set { enableLowerWarningLimit = value; OnPropertyChanged(nameof(EnableLowerWarningLimit)); }
        }
        public bool EnableUpperWarningLimit
        {
            get => enableUpperWarningLimit; set { enableUpperWarningLimit = value; OnPropertyChanged(nameof(EnableUpperWarningLimit)); }
        }
        /// <summary>
        /// Every write, including the writes from the constructor and ApplyLimitSettings, marks the
        /// lower action limit as overridden and hides the from-result mark. Code that loads
        /// processor limits must reset isLimit1Overridden and the indication after calling this
        /// setter.
        /// </summary>
        public bool EnableLowerActionLimit
        {
            get => enableLowerActionLimit;
            set
            {
                enableLowerActionLimit = value; OnPropertyChanged(nameof(EnableLowerActionLimit));
                isLimit1Overridden = true;
                Limit1FromResultIndication = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same rule as the lower limit, applied to isLimit2Overridden and
        /// Limit2FromResultIndication.
        /// </summary>
        public bool EnableUpperActionLimit
        {
            get => enableUpperActionLimit;
            set
            {
                enableUpperActionLimit = value; OnPropertyChanged(nameof(EnableUpperActionLimit));
                isLimit2Overridden = true;
                Limit2FromResultIndication = Visibility.Collapsed;
            }
        }
        public double LowerWarningLimit
        {
            get => lowerWarningLimit; set { lowerWarningLimit = value; OnPropertyChanged(nameof(LowerWarningLimit)); }
        }
        public double UpperWarningLimit
        {
            get => upperWarningLimit; set { upperWarningLimit = value; OnPropertyChanged(nameof(UpperWarningLimit)); }
        }
        /// <summary>
        /// Editing the value counts as a user override, so ApplyLimitSettings stops reloading the
        /// processor's lower limit.
        /// </summary>
        public double LowerActionLimit
        {
            get => lowerActionLimit;
            set
            {
                lowerActionLimit = value; OnPropertyChanged(nameof(LowerActionLimit));
                isLimit1Overridden = true;
                Limit1FromResultIndication = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Editing the value counts as a user override of the processor's upper limit.
        /// </summary>
        public double UpperActionLimit
        {
            get => upperActionLimit;
            set
            {
                upperActionLimit = value; OnPropertyChanged(nameof(UpperActionLimit));
                isLimit2Overridden = true;
                Limit2FromResultIndication = Visibility.Collapsed;
            }
        }
        public Visibility Limit1FromResultIndication
        {
            get => limit1FromResultIndication;
            private set { limit1FromResultIndication = value; OnPropertyChanged(nameof(Limit1FromResultIndication)); }
        }
        public Visibility Limit2FromResultIndication
        {
            get => limit2FromResultIndication;
            private set { limit2FromResultIndication = value; OnPropertyChanged(nameof(Limit2FromResultIndication)); }
        }
        public double LowerWarningLimitValue
        {
            get => lowerWarningLimitValue; set { lowerWarningLimitValue = value; OnPropertyChanged(nameof(LowerWarningLimitValue)); }
        }
        public double UpperWarningLimitValue
        {
            get => upperWarningLimitValue; set { upperWarningLimitValue = value; OnPropertyChanged(nameof(UpperWarningLimitValue)); }
        }
        public double LowerActionLimitValue
        {
            get => lowerActionLimitValue; set { lowerActionLimitValue = value; OnPropertyChanged(nameof(LowerActionLimitValue)); }
        }
        public double UpperActionLimitValue
        {
            get => upperActionLimitValue; set { upperActionLimitValue = value; OnPropertyChanged(nameof(UpperActionLimitValue)); }
        }
        public double GreenStripMaxValue
        {
            get => greenStripMaxValue; set { greenStripMaxValue = value; OnPropertyChanged(nameof(GreenStripMaxValue)); }
        }
        public double GreenStripMinValue
        {
            get => greenStripMinValue; set { greenStripMinValue = value; OnPropertyChanged(nameof(GreenStripMinValue)); }
        }
        public bool IsUpperRangeYellow
        {
            get => isUpperRangeYellow; set { isUpperRangeYellow = value; OnPropertyChanged(nameof(IsUpperRangeYellow)); }
        }
        public bool IsLowerRangeYellow
        {
            get => isLowerRangeYellow; set { isLowerRangeYellow = value; OnPropertyChanged(nameof(IsLowerRangeYellow)); }
        }
        public bool IsUpperRangeGreen
        {
            get => isUpperRangeGreen; set { isUpperRangeGreen = value; OnPropertyChanged(nameof(IsUpperRangeGreen)); }
        }
        public bool IsUpperRangeTransparent
        {
            get => isUpperRangeTransparent; set { isUpperRangeTransparent = value; OnPropertyChanged(nameof(IsUpperRangeTransparent)); }
        }
        public bool IsLowerRangeTransparent
        {
            get => isLowerRangeTransparent; set { isLowerRangeTransparent = value; OnPropertyChanged(nameof(IsLowerRangeTransparent)); }
        }
        public bool IsLowerRangeGreen
        {
            get => isLowerRangeGreen; set { isLowerRangeGreen = value; OnPropertyChanged(nameof(IsLowerRangeGreen)); }
        }
        public bool IsLowerWarningLimitLineVisible
        {
            get => isLowerWarningLimitLineVisible; set { isLowerWarningLimitLineVisible = value; OnPropertyChanged(nameof(IsLowerWarningLimitLineVisible)); }
        }
        public bool IsUpperWarningLimitLineVisible
        {
            get => isUpperWarningLimitLineVisible; set { isUpperWarningLimitLineVisible = value; OnPropertyChanged(nameof(IsUpperWarningLimitLineVisible)); }
        }
        public bool IsLowerActionLimitLineVisible
        {
            get => isLowerActionLimitLineVisible; set { isLowerActionLimitLineVisible = value; OnPropertyChanged(nameof(IsLowerActionLimitLineVisible)); }
        }
        public bool IsUpperActionLimitLineVisible
        {
            get => isUpperActionLimitLineVisible; set { isUpperActionLimitLineVisible = value; OnPropertyChanged(nameof(IsUpperActionLimitLineVisible)); }
        }
        public double YMinValue
        {
            get => yMinValue; set { yMinValue = value; OnPropertyChanged(nameof(YMinValue)); }
        }
        public double YMaxValue
        {
            get => yMaxValue; set { yMaxValue = value; OnPropertyChanged(nameof(YMaxValue)); }
        }
        public double XMinValue
        {
            get => xMinValue; set { xMinValue = value; OnPropertyChanged(nameof(XMinValue)); }
        }
        public double XMaxValue
        {
            get => xMaxValue; set { xMaxValue = value; OnPropertyChanged(nameof(XMaxValue)); }
        }
        public string UnitForPlotting
        {
            get => unitForPlotting; set { unitForPlotting = value; OnPropertyChanged(nameof(UnitForPlotting)); }
        }
        public string ResultColumnHeader
        {
            get => resultColumnHeader; set { resultColumnHeader = value; OnPropertyChanged(nameof(ResultColumnHeader)); }
        }
        public string YaxisTitle
        {
            get => yaxisTitle; set { yaxisTitle = value; OnPropertyChanged(nameof(YaxisTitle)); }
        }
        public bool IsError
        {
            get => isError; set { isError = value; OnPropertyChanged(nameof(IsError)); }
        }
        public bool IsWarning
        {
            get => isWarning; set { isWarning = value; OnPropertyChanged(nameof(IsWarning)); }
        }
        public bool IsChartEnabled
        {
            get => isChartEnabled; set { isChartEnabled = value; OnPropertyChanged(nameof(IsChartEnabled)); }
        }
        public ObservableCollection<string> ValidationResultMessages
        {
            get => validationResultMessages; set { validationResultMessages = value; OnPropertyChanged(nameof(ValidationResultMessages)); }
        }

        /// <summary>
        /// The export commands receive the chart control as their parameter; the grid command
        /// receives the row-unselect event arguments.
        /// </summary>
        public RelayCommand<ChartControl> CopyToClipboardCommand { get; private set; }
        public RelayCommand<ChartControl> SaveToImageCommand { get; private set; }
        public RelayCommand<CanUnselectRowEventArgs> GridCanUnselectCommand { get; private set; }
        public RelayCommand ApplyCommand { get; private set; }
        public ControlChartWindowViewModel(IChartDataProcessor chartDataProcessor, IDialogService dialogService)
        {
            // Both dependencies are checked through ContractChecks.Requires with
            // EasyDirectFatalException before any use.
            ContractChecks.Requires<EasyDirectFatalException>(chartDataProcessor != null, "chartDataProcessor is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            this.dialogService = dialogService;
            this.chartDataProcessor = chartDataProcessor;

            SaveToImageCommand = new RelayCommand<ChartControl>(ExecuteSaveToImage);
            CopyToClipboardCommand = new RelayCommand<ChartControl>(ExecuteCopyToClipboard);
            ApplyCommand = new RelayCommand(ApplyLimitSettings);
            GridCanUnselectCommand = new RelayCommand<CanUnselectRowEventArgs>(CanUnSelectRow);

            // The plotting list must be filled before SelectedChartType is set, because that
            // setter reaches SetMinMaxLimitValues, which reads it.
            var chartDataItems = this.chartDataProcessor.PrepareChartDataItems().ToList();
            var chartPlottingItems = this.chartDataProcessor.GetChartPlottingDataItems().ToList();
            ChartData = new ObservableCollection<ChartDataItem>(chartDataItems);
            ChartPlottingData = new ObservableCollection<ChartDataItem>(chartPlottingItems);

            var customLegendItems = this.chartDataProcessor.GetColorMapping(ChartPlottingData.ToList());

            ChartLegendColorMap = new ObservableCollection<CustomLegendItem>(customLegendItems);

            // Must exist before ApplyLimitSettings runs, since PerformValidations clears it and
            // adds to it.
            ValidationResultMessages = new ObservableCollection<string>();

            // Sets IsLineChart to true and IsBarChart to false. The IsBarChart setter already
            // computes the y range once from the data alone.
            SelectedChartType = ChartTypes.LineChart;
            EnableLegend = true;

            ResultColumnHeader = this.chartDataProcessor.Result1ColumnHeader;

            Limit1FromResultIndication = Visibility.Collapsed;
            Limit2FromResultIndication = Visibility.Collapsed;

            isLimit1Overridden = false;
            isLimit2Overridden = false;

            // When the processor has limits, each enabled side is loaded. The two setters mark it
            // overridden, so the flag is reset afterwards and the from-result mark is shown.
            if (this.chartDataProcessor.AreLimitsAvailable())
            {
                if (this.chartDataProcessor.IsLowerLimitsEnabled())
                {
                    EnableLowerActionLimit = true;
                    LowerActionLimit = this.chartDataProcessor.GetLowerLimit();
                    isLimit1Overridden = false;
                    Limit1FromResultIndication = Visibility.Visible;
                }

                if (this.chartDataProcessor.IsUpperLimitsEnabled())
                {
                    EnableUpperActionLimit = true;
                    UpperActionLimit = this.chartDataProcessor.GetUpperLimit();
                    isLimit2Overridden = false;
                    Limit2FromResultIndication = Visibility.Visible;

                }
            }
            else
            {
                // Without processor limits, both from-result marks stay hidden and the green strip
                // starts empty.
                Limit1FromResultIndication = Visibility.Collapsed;
                Limit2FromResultIndication = Visibility.Collapsed;
                GreenStripMaxValue = 0;
                GreenStripMinValue = 0;

            }

            // Runs validation and computes every plot value, then sends the first
            // RefreshChartMessage.
            this.ApplyLimitSettings();
        }
        public bool? DialogResult
        {
            get => dialogResult;
            private set
            {
                dialogResult = value;
                OnPropertyChanged(nameof(DialogResult));
            }
        }

        /// <summary>
        /// If validation fails, this returns before the busy state is set, and the bands stay as
        /// ClearAllColorRanges left them. Otherwise it reloads limits that were not overridden,
        /// rebuilds the title, x range, legend and line visibility, recomputes the y range and
        /// bands, and then tells the view to refresh.
        /// </summary>
        private void ApplyLimitSettings()
        {
            // The chart is re-enabled on every call. PerformValidations disables it again only for
            // out-of-order limits; an empty selection leaves it enabled.
            IsChartEnabled = true;

            if (!PerformValidations())
                return;

            BusyMessage = Resources.Resource0397;
            IsBusy = true;

            // Both setters below set isLimit1Overridden to true, so it is reset at the end. The
            // indication is written after them so it stays Visible only when the processor
            // supplied the limit.
            if (!isLimit1Overridden)
            {
                if (chartDataProcessor.IsLowerLimitsEnabled())
                {
                    EnableLowerActionLimit = true;
                    LowerActionLimit = chartDataProcessor.GetLowerLimit();
                    Limit1FromResultIndication = Visibility.Visible;
                }
                else
                {
                    EnableLowerActionLimit = false;
                    LowerActionLimit = 0;
                    Limit1FromResultIndication = Visibility.Collapsed;
                }

                isLimit1Overridden = false;
            }

            // Same reload for the upper action limit, using isLimit2Overridden.
            if (!isLimit2Overridden)
            {
                if (chartDataProcessor.IsUpperLimitsEnabled())
                {
                    EnableUpperActionLimit = true;
                    UpperActionLimit = chartDataProcessor.GetUpperLimit();
                    Limit2FromResultIndication = Visibility.Visible;
                }
                else
                {
                    EnableUpperActionLimit = false;
                    UpperActionLimit = 0;
                    Limit2FromResultIndication = Visibility.Collapsed;
                }

                isLimit2Overridden = false;
            }

            // PerformValidations has just cleared the messages, so this notice is added at most
            // once per apply.
            if (Limit1FromResultIndication == Visibility.Visible || Limit2FromResultIndication == Visibility.Visible)
            {
                IsWarning = true;
                ValidationResultMessages.Add(Resources.Resource0426);
            }

            // A disabled action limit makes its outer band transparent. Yellow and green are reset
            // here and set again by SetMinMaxLimitValues depending on which limits are enabled.
            IsUpperRangeTransparent = !EnableUpperActionLimit;
            IsLowerRangeTransparent = !EnableLowerActionLimit;
            IsUpperRangeYellow = false;
            IsLowerRangeYellow = false;
            IsUpperRangeGreen = false;
            IsLowerRangeGreen = false;

            UnitForPlotting = chartDataProcessor.GetUnitForPlotting();
            // A header "Result" with unit "mg" gives "Result [mg]"; a null, empty or whitespace
            // unit leaves the header alone.
            if (!string.IsNullOrWhiteSpace(UnitForPlotting))
            {
                YaxisTitle = chartDataProcessor.Result1ColumnHeader + " [" + UnitForPlotting + "]";
            }
            else
            {
                YaxisTitle = chartDataProcessor.Result1ColumnHeader;
            }

            // The x axis starts at 1 and ends at the largest XaxisValue. With no plotting data,
            // the previous range is kept.
            if (ChartPlottingData.Count > 0)
            {
                XMinValue = 1;
                XMaxValue = ChartPlottingData.Max(x => x.XaxisValue);
            }


            // The list is refilled in place because ChartLegendColorMap is an auto-property
            // without change notification.
            ChartLegendColorMap.Clear();
            foreach (var item in chartDataProcessor.GetColorMapping(ChartPlottingData.ToList()))
            {
                ChartLegendColorMap.Add(item);
            }

            // Each limit line is shown exactly when its limit is enabled.
            IsUpperWarningLimitLineVisible = EnableUpperWarningLimit;
            IsUpperActionLimitLineVisible = EnableUpperActionLimit;
            IsLowerWarningLimitLineVisible = EnableLowerWarningLimit;
            IsLowerActionLimitLineVisible = EnableLowerActionLimit;

            SetMinMaxLimitValues();

            IsBusy = false;

            // The view is notified only after all plot values are set.
            MessengerInstance.Send(new RefreshChartMessage());
        }
        /// <summary>
        /// Resets IsError, IsWarning and the messages, then checks the limit order and that there
        /// is plotting data. On success it passes the InstrumentDataId of every plotted item to the
        /// processor before ApplyLimitSettings makes its later processor calls.
        /// </summary>
        private bool PerformValidations()
        {
            IsError = false;
            IsWarning = false;
            ValidationResultMessages.Clear();

            if (!AreControlLimitsValid())
            {
                ClearAllColorRanges();
                IsError = true;

                // The message is formatted with the four resource strings joined by " < ", which
                // states the order the limits must follow.
                ValidationResultMessages.Add(string.Format(CultureInfo.InvariantCulture, Resources.Resource0425,
                                                           " " + Resources.Resource0410 + " < " + Resources.Resource0408 +
                                                           " < " + Resources.Resource0406 + " < " + Resources.Resource0404));
                IsChartEnabled = false;
                return false;
            }

            var selectedDataIds = ChartPlottingData.Select(dataItem => dataItem.InstrumentDataId).ToList();

            // An empty selection counts as a warning, not an error, but still stops the apply.
            if (!selectedDataIds.Any())
            {
                ClearAllColorRanges();
                IsWarning = true;
                ValidationResultMessages.Add(Resources.Resource0463);
                return false;
            }

            chartDataProcessor.SetSelectedDataIds(selectedDataIds);
            return true;
        }
        /// <summary>
        /// Each action value is set equal to its warning value, which gives the outer bands zero
        /// height. A 0..0 green strip has none either, so no color remains. All four limit lines
        /// are hidden.
        /// </summary>
        private void ClearAllColorRanges()
        {
            IsUpperRangeTransparent = true;
            IsLowerRangeTransparent = true;
            IsUpperRangeYellow = false;
            IsLowerRangeYellow = false;
            IsUpperRangeGreen = false;
            IsLowerRangeGreen = false;
            GreenStripMaxValue = 0;
            GreenStripMinValue = 0;
            UpperActionLimitValue = UpperWarningLimitValue;
            LowerActionLimitValue = LowerWarningLimitValue;
            IsUpperWarningLimitLineVisible = false;
            IsUpperActionLimitLineVisible = false;
            IsLowerWarningLimitLineVisible = false;
            IsLowerActionLimitLineVisible = false;
        }
        /// <summary>
        /// Collects the enabled limits in the order lower action, lower warning, upper warning,
        /// upper action, and requires each one to be strictly below the next; disabled limits are
        /// skipped. With lower action 1, lower warning 2, upper warning 5 and upper action 4, the
        /// check fails because 5 &gt;= 4. Lower action 3 and upper action 3 alone also fail. No
        /// limit or a single limit passes.
        /// </summary>
        private bool AreControlLimitsValid()
        {
            var list = new List<double>();
            if (EnableLowerActionLimit) list.Add(lowerActionLimit);
            if (EnableLowerWarningLimit) list.Add(lowerWarningLimit);
            if (EnableUpperWarningLimit) list.Add(upperWarningLimit);
            if (EnableUpperActionLimit) list.Add(upperActionLimit);
            for (int i = 0; i < list.Count - 1; i++)
            {
                if (list[i] >= list[i + 1]) return false;
            }

            return true;
        }
        /// <summary>
        /// Starts from the data minimum and maximum given by the processor, widens them to include
        /// the enabled limits, fills in disabled limit values, includes zero for bar charts and
        /// pads by 15 percent. With data from 2 to 10 and no limits on a line chart, the range is
        /// 8, so YMaxValue is 11.2 and YMinValue is 0.8.
        /// </summary>
        private void SetMinMaxLimitValues()
        {
            var min = chartDataProcessor.GetMin(ChartPlottingData.ToList());
            var max = chartDataProcessor.GetMax(ChartPlottingData.ToList());

            // The helpers must run in this order. SetLimitsWhenNotEnabled gets copies after the
            // limits have widened the range, so disabled action values sit at the widened
            // extremes. Zero is added for bar charts only afterwards and does not move those
            // values.
            SetEnabledLimitValues(ref max, ref min);
            SetLimitsWhenNotEnabled(max, min);
            SetZeroValueForBarChart(ref max, ref min);

            // The padding uses the absolute range. Equal min and max give zero padding, so
            // YMinValue equals YMaxValue.
            var increase_decrease_15_percent = Math.Abs(max - min);
            YMaxValue = max + (0.15 * increase_decrease_15_percent);
            YMinValue = min - (0.15 * increase_decrease_15_percent);

            // With no limit enabled, this undoes the green flags that SetLimitsWhenNotEnabled just
            // set and leaves the strip empty.
            if (!EnableUpperActionLimit && !EnableLowerActionLimit && !EnableLowerWarningLimit && !EnableUpperWarningLimit)
            {
                GreenStripMaxValue = 0;
                GreenStripMinValue = 0;
                IsUpperRangeGreen = false;
                IsLowerRangeGreen = false;
                return;
            }

            // The strip spans the warning values. For a disabled warning limit, that value is the
            // action value or the data extreme, so the strip reaches out to it.
            GreenStripMaxValue = UpperWarningLimitValue;
            GreenStripMinValue = LowerWarningLimitValue;
        }
        /// <summary>
        /// Upper action, lower action, upper warning and lower warning are applied in that order.
        /// Each one widens tempMin and tempMax to include its limit, and the warning helpers check
        /// whether the action limit on their side is enabled.
        /// </summary>
        private void SetEnabledLimitValues(ref double tempMax, ref double tempMin)
        {
            if (EnableUpperActionLimit) SetUpperLimitValue(ref tempMax, ref tempMin);
            if (EnableLowerActionLimit) SetLowerLimitValue(ref tempMin, ref tempMax);
            if (EnableUpperWarningLimit) SetUpperWarningLimitValue(ref tempMax, ref tempMin);
            if (EnableLowerWarningLimit) SetLowerWarningLimitValue(ref tempMin, ref tempMax);
        }

        /// <summary>
        /// Bar charts need zero in the y range. Data from 2 to 10 becomes 0 to 10, giving YMinValue
        /// -1.5 and YMaxValue 11.5. Data from -8 to -3 becomes -8 to 0. A range that already
        /// crosses zero is left alone.
        /// </summary>
        private void SetZeroValueForBarChart(ref double tempMax, ref double tempMin)
        {
            if (IsBarChart)
            {
                if (tempMax < 0)
                {
                    tempMax = 0;
                }
                else if (tempMin > 0)
                {
                    tempMin = 0;
                }
            }
        }
        /// <summary>
        /// Receives copies, so it does not change the range. A disabled action value takes the data
        /// extreme. A disabled warning value copies the action value on its side, and when both
        /// limits on that side are disabled, that side's range is marked green.
        /// </summary>
        private void SetLimitsWhenNotEnabled(double tempMax, double tempMin)
        {
            if (!EnableUpperActionLimit)
            {
                UpperActionLimitValue = tempMax;
            }

            if (!EnableLowerActionLimit)
            {
                LowerActionLimitValue = tempMin;
            }

            if (!EnableUpperWarningLimit)
            {
                UpperWarningLimitValue = UpperActionLimitValue;
                if (!EnableUpperActionLimit)
                {
                    IsUpperRangeGreen = true;
                }
            }

            if (!EnableLowerWarningLimit)
            {
                LowerWarningLimitValue = LowerActionLimitValue;
                if (!EnableLowerActionLimit)
                {
                    IsLowerRangeGreen = true;
                }
            }

        }
        /// <summary>
        /// Without a lower action limit, the lower band turns yellow. A warning limit below the
        /// data moves tempMin and LowerActionLimitValue down to it. With data from 2 to 10 and a
        /// lower warning of 4, the yellow band later runs from 2 up to 4. tempMax is raised so that
        /// a limit above all data stays in view.
        /// </summary>
        private void SetLowerWarningLimitValue(ref double tempMin, ref double tempMax)
        {
            LowerWarningLimitValue = LowerWarningLimit;

            if (!EnableLowerActionLimit)
            {
                IsLowerRangeYellow = true;
                if (LowerWarningLimitValue < tempMin)
                {
                    tempMin = LowerWarningLimitValue;
                    LowerActionLimitValue = tempMin;
                }
            }
            tempMax = Math.Max(tempMax, LowerWarningLimitValue);
        }
        /// <summary>
        /// Mirror of the lower case. With data from 2 to 10 and an upper warning of 8 while the
        /// upper action limit is disabled, the upper band is yellow and later runs from 8 to 10. A
        /// warning of 12 raises tempMax and UpperActionLimitValue to 12.
        /// </summary>
        private void SetUpperWarningLimitValue(ref double tempMax, ref double tempMin)
        {
            UpperWarningLimitValue = UpperWarningLimit;

            if (!EnableUpperActionLimit)
            {
                IsUpperRangeYellow = true;
                if (UpperWarningLimitValue > tempMax)
                {
                    tempMax = UpperWarningLimitValue;
                    UpperActionLimitValue = tempMax;
                }
            }
            tempMin = Math.Min(tempMin, UpperWarningLimitValue);
        }
        /// <summary>
        /// The limit is included on both sides. With data from 2 to 10, a lower action limit of 12
        /// raises tempMax to 12 so the line stays within the y range.
        /// </summary>
        private void SetLowerLimitValue(ref double tempMin, ref double tempMax)
        {
            LowerActionLimitValue = LowerActionLimit;
            tempMin = Math.Min(tempMin, LowerActionLimitValue);
            tempMax = Math.Max(tempMax, LowerActionLimitValue);
        }
        /// <summary>
        /// The limit is included on both sides. An upper action limit of -1 with data from 2 to 10
        /// lowers tempMin to -1.
        /// </summary>
        private void SetUpperLimitValue(ref double tempMax, ref double tempMin)
        {
            UpperActionLimitValue = UpperActionLimit;
            tempMax = Math.Max(tempMax, UpperActionLimitValue);
            tempMin = Math.Min(tempMin, UpperActionLimitValue);
        }
        /// <summary>
        /// Offers JPEG, bitmap, GIF and PNG filters and asks before overwriting. The chart is
        /// exported to the chosen file only when the dialog returns true. Any exception is shown in
        /// a message box and logged, and the busy state is cleared.
        /// </summary>
        private void ExecuteSaveToImage(ChartControl chart)
        {
            try
            {
                var saveFileDialogSettings = new SaveFileDialogSettings
                {
                    CreatePrompt = false,
                    CheckFileExists = false,
                    OverwritePrompt = true,
                    Filter = "JPEG Image|*.jpg|Bitmap Image|*.bmp|GIF Image|*.gif|PNG Image|*.png",
                    AddExtension = true
                };


                var dialogResult = dialogService.ShowSaveFileDialog(this, saveFileDialogSettings);

                if (dialogResult == true)
                {
                    IsBusy = true;
                    BusyMessage = Resources.Resource0007;
                    chart.ExportToImage(saveFileDialogSettings.FileName);
                    IsBusy = false;

                    dialogService.ShowMessageBox(this, Resources.Resource0399, Resources.Resource0001, MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, MessageBoxResult.None);
                }
            }
            catch (Exception exception)
            {
                dialogService.ShowMessageBox(this, exception.Message, Resources.Resource0001, MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, MessageBoxResult.None);
                Logger.LogError(exception);
                IsBusy = false;
            }
        }
        /// <summary>
        /// Exports the chart into a memory stream, decodes it as a Bitmap and places that image on
        /// the Windows Forms clipboard. Errors are reported and logged the same way as in the file
        /// export.
        /// </summary>
        private void ExecuteCopyToClipboard(ChartControl chartControl)
        {
            Stream stream = null;
            try
            {
                stream = new MemoryStream();
                chartControl.ExportToImage(stream);
                // ExportToImage leaves the position at the end of the stream, so it is rewound
                // before the Bitmap reads it.
                stream.Seek(0, SeekOrigin.Begin);

                IsBusy = true;
                using (var image = new Bitmap(stream))
                {
                    // Once the Bitmap is built, the stream is no longer disposed in finally. If
                    // building the Bitmap throws, finally still disposes the stream.
                    stream = null;

                    System.Windows.Forms.Clipboard.SetImage(image);

                    BusyMessage = Resources.Resource0398;
                }
                IsBusy = false;
            }
            catch (Exception exception)
            {
                dialogService.ShowMessageBox(this, exception.Message, Resources.Resource0001, MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, MessageBoxResult.None);
                Logger.LogError(exception);
                IsBusy = false;
            }
            finally
            {
                stream?.Dispose();
            }
        }
        /// <summary>
        /// Rows may be unselected only while ChartPlottingData has items.
        /// </summary>
        private void CanUnSelectRow(CanUnselectRowEventArgs e)
        {
            e.CanUnselectRow = ChartPlottingData.Count > 0 ? true : false;
        }
    }
}
