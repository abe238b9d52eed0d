/*
 * Backs a modal chart dialog that plots calibration history and overlays either control limits or
 * percentage zones on it. The constructor pulls chart rows, plotting rows and a legend colour map
 * from the injected IChartDataProcessor, then runs LoadInitialValues and ApplyLimitSettings in
 * that order. ApplyLimitSettings does the main work. On success it hands the plotted data ids to
 * the processor, derives the axis ranges, strip bounds, line visibility and range colours, and
 * sends a RefreshChartMessage. On a validation failure it hides every coloured range and shows a
 * message. The Apply command, turning zoom off and changing the selected result type after loading
 * all re-run it, while two other commands export the chart control as an image file or to the
 * clipboard.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Charts;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.Charts.DataProcessingLogic;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using clipBoard = System.Windows.Forms.Clipboard;

namespace EasyDirect.UI.PH.ViewModel.Charts
{
    public class CalibrationHistoryWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        #region Variables
        /// <summary>
        /// Injected in the constructor and used for the save-file dialog and for the message boxes
        /// raised by the export commands.
        /// </summary>
        private readonly IDialogService dialogService = null;
        /// <summary>
        /// Source of chart rows, minimum and maximum, units and legend colours; the
        /// IsYAxisValue2Selected setter and LoadInitialValues also write its IsResult2Selected
        /// flag, so its state follows this view model.
        /// </summary>
        private readonly IChartDataProcessor chartDataProcessor = null;
        private bool? dialogResult = null;
        private string chartTitle = null;
        private Visibility resultSelectionVisibility;
        private string selectedResultType;
        private bool enableLegend = false;
        private bool enableZoom = false;
        private bool isYAxisValue2Selected = false;
        private bool enableLowerWarningLimit = false;
        private bool enableUpperWarningLimit = false;
        private bool enableLowerActionLimit = false;
        private bool enableUpperActionLimit = false;
        /// <summary>
        /// Limits as typed by the user; ApplyLimitSettings validates these and copies the enabled
        /// ones into the matching *Value fields below.
        /// </summary>
        private double lowerWarningLimit = 0;
        private double upperWarningLimit = 0;
        private double lowerActionLimit = 0;
        private double upperActionLimit = 0;
        /// <summary>
        /// Positions actually drawn; for a disabled limit they are filled from the data range or
        /// from the neighbouring limit, so they hold a value even when the user limit is off.
        /// </summary>
        private double lowerWarningLimitValue = 0;
        private double upperWarningLimitValue = 0;
        private double lowerActionLimitValue = 0;
        private double upperActionLimitValue = 0;
        /// <summary>
        /// Bounds of the green band between the two warning values; both are zero when no control
        /// limit is enabled or after a validation error.
        /// </summary>
        private double greenStripMaxValue = 0;
        private double greenStripMinValue = 0;
        /// <summary>
        /// Colour flags for the bands above and below the green strip; each successful apply pass
        /// clears the yellow and green ones before the limit helpers set them again.
        /// </summary>
        private bool isUpperRangeYellow = false;
        private bool isLowerRangeYellow = false;
        private bool isUpperRangeGreen = false;
        private bool isLowerRangeGreen = false;
        private bool isUpperRangeTransparent = false;
        private bool isLowerRangeTransparent = false;
        /// <summary>
        /// Line visibility mirrors the Enable* limit flags in control-limit mode and is forced off
        /// in percentage-zone mode or after a validation error.
        /// </summary>
        private bool isLowerWarningLimitLineVisible = false;
        private bool isUpperWarningLimitLineVisible = false;
        private bool isLowerActionLimitLineVisible = false;
        private bool isUpperActionLimitLineVisible = false;
        /// <summary>
        /// Y spans the data range widened by the limits or zones plus padding; X runs from 1 to the
        /// largest XaxisValue of the plotted rows.
        /// </summary>
        private double yMinValue = 0;
        private double yMaxValue = 0;
        private double xMinValue = 0;
        private double xMaxValue = 0;
        private string resultColumnHeader = null;
        private string result2ColumnHeader = null;
        private string unitForPlotting = null;
        private string yaxisTitle = null;
        private bool isError = false;
        private bool isWarning = false;
        private bool isChartEnabled = false;
        private System.Collections.ObjectModel.ObservableCollection<string> validationResultMessages = null;
        /// <summary>
        /// ApplyLimitSettings picks percentage-zone mode or control-limit mode from this; the
        /// SelectedResultType setter recomputes it from isPercentageZonesAllowed and the result-2
        /// selection.
        /// </summary>
        private bool isPercentageZones = false;
        /// <summary>
        /// Strip bounds drawn in percentage-zone mode, copied from the zone bounds by
        /// SetMinMaxLimitValuesForPercentZones.
        /// </summary>
        private double redPercentStripMaxValue = 0;
        private double redPercentStripMinValue = 0;
        private double greenPercentStripMaxValue = 0;
        private double greenPercentStripMinValue = 0;
        private double yellowPercentStripMaxValue = 0;
        private double yellowPercentStripMinValue = 0;
        /// <summary>
        /// Zone choices made by the user; the Is*ZoneEnabled fields below are what is drawn, and
        /// they are copied from these only after the zone settings pass validation.
        /// </summary>
        private bool enableGreenZone = false;
        private bool enableYellowZone = false;
        private bool enableRedZone = false;
        private bool isGreenZoneEnabled = false;
        private bool isYellowZoneEnabled = false;
        private bool isRedZoneEnabled = false;
        /// <summary>
        /// Percentage-zone bounds; the yellow zone has no bounds of its own and lies between
        /// RedZoneMax and GreenZoneMin.
        /// </summary>
        private double greenZoneMin = 0;
        private double greenZoneMax = 0;
        private double redZoneMin = 0;
        private double redZoneMax = 0;
        /// <summary>
        /// Read from the processor in LoadInitialValues; when it is false, IsPercentageZones is
        /// recomputed as false on every change of the selected result.
        /// </summary>
        private bool isPercentageZonesAllowed = false;
        /// <summary>
        /// Stays false until LoadInitialValues finishes, so setting SelectedResultType during
        /// loading does not trigger ApplyLimitSettings before the defaults are in place.
        /// </summary>
        private bool isInitialLoadComplete = false;
        #endregion

        #region Properties

        /// <summary>
        /// Rows the limit and zone logic works on: their ids go to the processor, and their values
        /// set the axis ranges and the legend.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartPlottingData { get; set; }

        /// <summary>
        /// Rows from PrepareChartDataItems, filled once in the constructor; the limit logic in this
        /// class reads ChartPlottingData instead.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartData { get; set; }

        /// <summary>
        /// Bound legend entries; ApplyLimitSettings clears and refills this same instance instead
        /// of replacing it, so the binding keeps working without a property change notification.
        /// </summary>
        public ObservableCollection<CustomLegendItem> ChartLegendColorMap { get; set; }
        /// <summary>
        /// Null when the processor offers no second result; otherwise it holds two entries, the
        /// result 1 header and the result 2 header with its unit in brackets, and the
        /// SelectedResultType setter tests against entry 1.
        /// </summary>
        public List<string> ResultTypeCollection { get; private set; }
        public string ChartTitle
        {
            get
            {
                return this.chartTitle;
            }

            set
            {
                this.chartTitle = value;
                this.OnPropertyChanged(nameof(this.ChartTitle));
            }
        }

        public Visibility ResultSelectionVisibility
        {
            get
            {
                return this.resultSelectionVisibility;
            }

            set
            {
                this.resultSelectionVisibility = value;
                this.OnPropertyChanged(nameof(this.ResultSelectionVisibility));
            }
        }

        public string SelectedResultType
        {
            get
            {
                return this.selectedResultType;
            }

            set
            {
                this.selectedResultType = value;
                // Result 2 counts as selected only when selection is available, the list has
                // entries and the chosen text equals entry 1 ordinally. For headers A and B with
                // unit u the list is A and "B [u]", and choosing "B [u]" sets the flag while "B"
                // would not.
                this.IsYAxisValue2Selected = this.chartDataProcessor.IsResultSelectionAvailable
                    && this.ResultTypeCollection?.Any() == true
                    && this.selectedResultType.Equals(
                        this.ResultTypeCollection[1],
                        StringComparison.Ordinal);
                // Percentage zones apply to result 1 only; picking result 2 switches to
                // control-limit mode even when zones are allowed.
                this.IsPercentageZones = this.isPercentageZonesAllowed && !this.isYAxisValue2Selected;
                // Skipped while LoadInitialValues runs; the constructor calls ApplyLimitSettings
                // once afterwards.
                if (this.isInitialLoadComplete)
                {
                    this.ApplyLimitSettings();
                }

                this.OnPropertyChanged(nameof(this.SelectedResultType));
            }
        }

        public bool EnableLegend
        {
            get
            {
                return this.enableLegend;
            }

            set
            {
                this.enableLegend = value;
                this.OnPropertyChanged(nameof(this.EnableLegend));
            }
        }

        public bool EnableZoom
        {
            get
            {
                return this.enableZoom;
            }

            set
            {
                // Turning zoom off re-applies the settings, which rewrites XMin/XMax and YMin/YMax
                // and so returns the axes to the computed ranges; this happens while enableZoom
                // still holds its old value.
                if (!value)
                {
                    this.ApplyLimitSettings();
                }

                this.enableZoom = value;
                this.OnPropertyChanged(nameof(this.EnableZoom));
            }
        }

        public bool IsYAxisValue2Selected
        {
            get
            {
                return this.isYAxisValue2Selected;
            }

            set
            {
                this.isYAxisValue2Selected = value;
                // Keeps the processor's IsResult2Selected flag equal to this property on every
                // set.
                this.chartDataProcessor.IsResult2Selected = this.isYAxisValue2Selected;
                this.OnPropertyChanged(nameof(this.IsYAxisValue2Selected));
            }
        }

        public bool EnableLowerWarningLimit
        {
            get
            {
                return this.enableLowerWarningLimit;
            }

            set
            {
                this.enableLowerWarningLimit = value;
                this.OnPropertyChanged(nameof(this.EnableLowerWarningLimit));
            }
        }

        public bool EnableUpperWarningLimit
        {
            get
            {
                return this.enableUpperWarningLimit;
            }

            set
            {
                this.enableUpperWarningLimit = value;
                this.OnPropertyChanged(nameof(this.EnableUpperWarningLimit));
            }
        }

        public bool EnableLowerActionLimit
        {
            get
            {
                return this.enableLowerActionLimit;
            }

            set
            {
                this.enableLowerActionLimit = value;
                this.OnPropertyChanged(nameof(this.EnableLowerActionLimit));
            }
        }

        public bool EnableUpperActionLimit
        {
            get
            {
                return this.enableUpperActionLimit;
            }

            set
            {
                this.enableUpperActionLimit = value;
                this.OnPropertyChanged(nameof(this.EnableUpperActionLimit));
            }
        }

        public double LowerWarningLimit
        {
            get
            {
                return this.lowerWarningLimit;
            }

            set
            {
                this.lowerWarningLimit = value;
                this.OnPropertyChanged(nameof(this.LowerWarningLimit));
            }
        }

        public double UpperWarningLimit
        {
            get
            {
                return this.upperWarningLimit;
            }

            set
            {
                this.upperWarningLimit = value;
                this.OnPropertyChanged(nameof(this.UpperWarningLimit));
            }
        }

        public double LowerActionLimit
        {
            get
            {
                return this.lowerActionLimit;
            }

            set
            {
                this.lowerActionLimit = value;
                this.OnPropertyChanged(nameof(this.LowerActionLimit));
            }
        }

        public double UpperActionLimit
        {
            get
            {
                return this.upperActionLimit;
            }

            set
            {
                this.upperActionLimit = value;
                this.OnPropertyChanged(nameof(this.UpperActionLimit));
            }
        }

        public double LowerWarningLimitValue
        {
            get
            {
                return this.lowerWarningLimitValue;
            }

            set
            {
                this.lowerWarningLimitValue = value;
                this.OnPropertyChanged(nameof(this.LowerWarningLimitValue));
            }
        }

        public double UpperWarningLimitValue
        {
            get
            {
                return this.upperWarningLimitValue;
            }

            set
            {
                this.upperWarningLimitValue = value;
                this.OnPropertyChanged(nameof(this.UpperWarningLimitValue));
            }
        }

        public double LowerActionLimitValue
        {
            get
            {
                return this.lowerActionLimitValue;
            }

            set
            {
                this.lowerActionLimitValue = value;
                this.OnPropertyChanged(nameof(this.LowerActionLimitValue));
            }
        }

        public double UpperActionLimitValue
        {
            get
            {
                return this.upperActionLimitValue;
            }

            set
            {
                this.upperActionLimitValue = value;
                this.OnPropertyChanged(nameof(this.UpperActionLimitValue));
            }
        }

        public double GreenStripMaxValue
        {
            get
            {
                return this.greenStripMaxValue;
            }

            set
            {
                this.greenStripMaxValue = value;
                this.OnPropertyChanged(nameof(this.GreenStripMaxValue));
            }
        }

        public double GreenStripMinValue
        {
            get
            {
                return this.greenStripMinValue;
            }

            set
            {
                this.greenStripMinValue = value;
                this.OnPropertyChanged(nameof(this.GreenStripMinValue));
            }
        }

        public bool IsUpperRangeYellow
        {
            get
            {
                return this.isUpperRangeYellow;
            }

            set
            {
                this.isUpperRangeYellow = value;
                this.OnPropertyChanged(nameof(this.IsUpperRangeYellow));
            }
        }

        public bool IsLowerRangeYellow
        {
            get
            {
                return this.isLowerRangeYellow;
            }

            set
            {
                this.isLowerRangeYellow = value;
                this.OnPropertyChanged(nameof(this.IsLowerRangeYellow));
            }
        }

        public bool IsUpperRangeGreen
        {
            get
            {
                return this.isUpperRangeGreen;
            }

            set
            {
                this.isUpperRangeGreen = value;
                this.OnPropertyChanged(nameof(this.IsUpperRangeGreen));
            }
        }

        public bool IsUpperRangeTransparent
        {
            get
            {
                return this.isUpperRangeTransparent;
            }

            set
            {
                this.isUpperRangeTransparent = value;
                this.OnPropertyChanged(nameof(this.IsUpperRangeTransparent));
            }
        }

        public bool IsLowerRangeTransparent
        {
            get
            {
                return this.isLowerRangeTransparent;
            }

            set
            {
                this.isLowerRangeTransparent = value;
                this.OnPropertyChanged(nameof(this.IsLowerRangeTransparent));
            }
        }

        public bool IsLowerRangeGreen
        {
            get
            {
                return this.isLowerRangeGreen;
            }

            set
            {
                this.isLowerRangeGreen = value;
                this.OnPropertyChanged(nameof(this.IsLowerRangeGreen));
            }
        }

        public bool IsLowerWarningLimitLineVisible
        {
            get
            {
                return this.isLowerWarningLimitLineVisible;
            }

            set
            {
                this.isLowerWarningLimitLineVisible = value;
                this.OnPropertyChanged(nameof(this.IsLowerWarningLimitLineVisible));
            }
        }

        public bool IsUpperWarningLimitLineVisible
        {
            get
            {
                return this.isUpperWarningLimitLineVisible;
            }

            set
            {
                this.isUpperWarningLimitLineVisible = value;
                this.OnPropertyChanged(nameof(this.IsUpperWarningLimitLineVisible));
            }
        }

        public bool IsLowerActionLimitLineVisible
        {
            get
            {
                return this.isLowerActionLimitLineVisible;
            }

            set
            {
                this.isLowerActionLimitLineVisible = value;
                this.OnPropertyChanged(nameof(this.IsLowerActionLimitLineVisible));
            }
        }

        public bool IsUpperActionLimitLineVisible
        {
            get
            {
                return this.isUpperActionLimitLineVisible;
            }

            set
            {
                this.isUpperActionLimitLineVisible = value;
                this.OnPropertyChanged(nameof(this.IsUpperActionLimitLineVisible));
            }
        }

        public double YMinValue
        {
            get
            {
                return this.yMinValue;
            }

            set
            {
                this.yMinValue = value;
                this.OnPropertyChanged(nameof(this.YMinValue));
            }
        }

        public double YMaxValue
        {
            get
            {
                return this.yMaxValue;
            }

            set
            {
                this.yMaxValue = value;
                this.OnPropertyChanged(nameof(this.YMaxValue));
            }
        }

        public double XMinValue
        {
            get
            {
                return this.xMinValue;
            }

            set
            {
                this.xMinValue = value;
                this.OnPropertyChanged(nameof(this.XMinValue));
            }
        }

        public double XMaxValue
        {
            get
            {
                return this.xMaxValue;
            }

            set
            {
                this.xMaxValue = value;
                this.OnPropertyChanged(nameof(this.XMaxValue));
            }
        }

        public string UnitForPlotting
        {
            get
            {
                return this.unitForPlotting;

            }

            set
            {
                this.unitForPlotting = value;
                this.OnPropertyChanged(nameof(this.UnitForPlotting));
            }
        }

        public string ResultColumnHeader
        {
            get
            {
                return this.resultColumnHeader;
            }

            set
            {
                this.resultColumnHeader = value;
                this.OnPropertyChanged(nameof(this.ResultColumnHeader));
            }
        }

        public string Result2ColumnHeader
        {
            get
            {
                return this.result2ColumnHeader;
            }

            set
            {
                this.result2ColumnHeader = value;
                this.OnPropertyChanged(nameof(this.Result2ColumnHeader));
            }
        }

        public string YaxisTitle
        {
            get
            {
                return this.yaxisTitle;
            }

            set
            {
                this.yaxisTitle = value;
                this.OnPropertyChanged(nameof(this.YaxisTitle));
            }
        }

        public bool IsError
        {
            get
            {
                return this.isError;
            }

            set
            {
                this.isError = value;
                this.OnPropertyChanged(nameof(this.IsError));
            }
        }

        public bool IsWarning
        {
            get
            {
                return this.isWarning;
            }

            set
            {
                this.isWarning = value;

                this.OnPropertyChanged(nameof(this.IsWarning));
            }
        }

        public bool IsChartEnabled
        {
            get
            {
                return this.isChartEnabled;
            }

            set
            {
                this.isChartEnabled = value;

                this.OnPropertyChanged(nameof(this.IsChartEnabled));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> ValidationResultMessages
        {
            get
            {
                return this.validationResultMessages;
            }

            set
            {
                this.validationResultMessages = value;

                this.OnPropertyChanged(nameof(this.ValidationResultMessages));
            }
        }

        public bool IsPercentageZones
        {
            get
            {
                return this.isPercentageZones;
            }

            set
            {
                this.isPercentageZones = value;
                this.OnPropertyChanged(nameof(this.IsPercentageZones));
            }
        }

        public double RedPercentStripMaxValue
        {
            get
            {
                return this.redPercentStripMaxValue;
            }

            set
            {
                this.redPercentStripMaxValue = value;

                this.OnPropertyChanged(nameof(this.RedPercentStripMaxValue));
            }
        }

        public double RedPercentStripMinValue
        {
            get
            {
                return this.redPercentStripMinValue;
            }

            set
            {
                this.redPercentStripMinValue = value;
                this.OnPropertyChanged(nameof(this.RedPercentStripMinValue));
            }
        }

        public double GreenPercentStripMaxValue
        {
            get
            {
                return this.greenPercentStripMaxValue;
            }

            set
            {
                this.greenPercentStripMaxValue = value;

                this.OnPropertyChanged(nameof(this.GreenPercentStripMaxValue));
            }
        }

        public double GreenPercentStripMinValue
        {
            get
            {
                return this.greenPercentStripMinValue;
            }

            set
            {
                this.greenPercentStripMinValue = value;

                this.OnPropertyChanged(nameof(this.GreenPercentStripMinValue));
            }
        }

        public double YellowPercentStripMaxValue
        {
            get
            {
                return this.yellowPercentStripMaxValue;
            }

            set
            {
                this.yellowPercentStripMaxValue = value;

                this.OnPropertyChanged(nameof(this.YellowPercentStripMaxValue));
            }
        }

        public double YellowPercentStripMinValue
        {
            get
            {
                return this.yellowPercentStripMinValue;
            }

            set
            {
                this.yellowPercentStripMinValue = value;

                this.OnPropertyChanged(nameof(this.YellowPercentStripMinValue));
            }
        }

        public bool EnableGreenZone
        {
            get
            {
                return this.enableGreenZone;
            }

            set
            {
                this.enableGreenZone = value;
                this.OnPropertyChanged(nameof(this.EnableGreenZone));
            }
        }

        public bool EnableYellowZone
        {
            get
            {
                return this.enableYellowZone;
            }

            set
            {
                this.enableYellowZone = value;
                this.OnPropertyChanged(nameof(this.EnableYellowZone));
            }
        }

        public bool EnableRedZone
        {
            get
            {
                return this.enableRedZone;
            }

            set
            {
                this.enableRedZone = value;
                this.OnPropertyChanged(nameof(this.EnableRedZone));
            }
        }

        public bool IsGreenZoneEnabled
        {
            get
            {
                return this.isGreenZoneEnabled;
            }

            set
            {
                this.isGreenZoneEnabled = value;

                this.OnPropertyChanged(nameof(this.IsGreenZoneEnabled));
            }
        }

        public bool IsYellowZoneEnabled
        {
            get
            {
                return this.isYellowZoneEnabled;
            }

            set
            {
                this.isYellowZoneEnabled = value;

                this.OnPropertyChanged(nameof(this.IsYellowZoneEnabled));
            }
        }

        public bool IsRedZoneEnabled
        {
            get
            {
                return this.isRedZoneEnabled;
            }

            set
            {
                this.isRedZoneEnabled = value;

                this.OnPropertyChanged(nameof(this.IsRedZoneEnabled));
            }
        }

        public double GreenZoneMin
        {
            get
            {
                return this.greenZoneMin;
            }

            set
            {
                this.greenZoneMin = value;

                this.OnPropertyChanged(nameof(this.GreenZoneMin));
            }
        }

        public double GreenZoneMax
        {
            get
            {
                return this.greenZoneMax;
            }

            set
            {
                this.greenZoneMax = value;
                this.OnPropertyChanged(nameof(this.GreenZoneMax));
            }
        }

        public double RedZoneMin
        {
            get
            {
                return this.redZoneMin;
            }

            set
            {
                this.redZoneMin = value;

                this.OnPropertyChanged(nameof(this.RedZoneMin));
            }
        }

        public double RedZoneMax
        {
            get
            {
                return this.redZoneMax;
            }

            set
            {
                this.redZoneMax = value;
                this.OnPropertyChanged(nameof(this.RedZoneMax));
            }
        }

        /// <summary>
        /// The view passes its ChartControl as the command parameter, and both handlers export from
        /// it directly.
        /// </summary>
        public RelayCommand<ChartControl> CopyToClipboardCommand { get; private set; }

        public RelayCommand<ChartControl> SaveToImageCommand { get; private set; }

        /// <summary>
        /// Bound to the grid's row-unselect check; see CanUnSelectRow.
        /// </summary>
        public RelayCommand<CanUnselectRowEventArgs> GridCanUnselectCommand { get; private set; }
        /// <summary>
        /// Re-runs ApplyLimitSettings with whatever limits, zones and result are currently entered.
        /// </summary>
        public RelayCommand ApplyCommand { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. The commands and collections are built first.
        /// ValidationResultMessages must exist before ApplyLimitSettings, because that method
        /// clears it. LoadInitialValues must run before the first ApplyLimitSettings so the
        /// defaults and the result selection are in place. The legend built here is refilled in
        /// place by that first apply pass.
        /// </summary>
        public CalibrationHistoryWindowViewModel(
            IChartDataProcessor chartDataProcessor,
            IDialogService dialogService)
        {
            ContractChecks.Requires<EasyDirectFatalException>(chartDataProcessor != null, $"{nameof(chartDataProcessor)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, $"{nameof(dialogService)} is null");
            this.dialogService = dialogService;
            this.chartDataProcessor = chartDataProcessor;
            this.SaveToImageCommand = new RelayCommand<ChartControl>(this.ExecuteSaveToImage);
            this.CopyToClipboardCommand = new RelayCommand<ChartControl>(this.ExecuteCopyToClipboard);
            this.ApplyCommand = new RelayCommand(this.ApplyLimitSettings);
            this.GridCanUnselectCommand = new RelayCommand<CanUnselectRowEventArgs>(this.CanUnSelectRow);

            // Both row sequences are materialised with ToList before being wrapped, and the
            // initial legend mapping is computed from the plotting rows only.
            List<ChartDataItem> chartData = this.chartDataProcessor
                                            .PrepareChartDataItems().ToList<ChartDataItem>();
            List<ChartDataItem> chartPlottingData = this.chartDataProcessor
                                                        .GetChartPlottingDataItems()
                                                        .ToList<ChartDataItem>();
            this.ChartData = new ObservableCollection<ChartDataItem>(chartData);
            this.ChartPlottingData = new ObservableCollection<ChartDataItem>(chartPlottingData);
            IEnumerable<CustomLegendItem> colorMapping = this.chartDataProcessor
                                                .GetColorMapping(this.ChartPlottingData.ToList());
            this.ChartLegendColorMap = new ObservableCollection<CustomLegendItem>(colorMapping);

            this.ValidationResultMessages = new ObservableCollection<string>();
            this.LoadInitialValues();
            this.ApplyLimitSettings();
        }
        #endregion
        #region PrivateMethods

        /// <summary>
        /// Reads the processor's capabilities and sets the defaults before any ApplyLimitSettings
        /// call, finishing by setting isInitialLoadComplete.
        /// </summary>
        private void LoadInitialValues()
        {
            this.isPercentageZonesAllowed = this.chartDataProcessor.IsPercentageZonesAllowed;
            bool result2Available = this.chartDataProcessor.IsResultSelectionAvailable;
            // Cleared first so that, when result 2 is unavailable, the SelectedResultType setter
            // below sees no collection and leaves result 2 unselected.
            this.ResultTypeCollection = null;
            this.ResultColumnHeader = this.chartDataProcessor.Result1ColumnHeader;

            this.ResultSelectionVisibility = System.Windows.Visibility.Collapsed;
            if (result2Available)
            {
                this.ResultSelectionVisibility = System.Windows.Visibility.Visible;
                this.Result2ColumnHeader = this.chartDataProcessor.Result2ColumnHeader;
                // The flag is true only while the list is built, so GetUnitForPlotting is asked
                // while result 2 is selected. It is then reset so that result 1 is the starting
                // choice.
                this.chartDataProcessor.IsResult2Selected = true;
                this.ResultTypeCollection = new List<string>
                        {
                            this.ResultColumnHeader,
                            this.Result2ColumnHeader + " [" + this.chartDataProcessor.GetUnitForPlotting() + "]"
                        };
                this.chartDataProcessor.IsResult2Selected = false;
            }

            // Goes through the setter, which recomputes IsYAxisValue2Selected and
            // IsPercentageZones but, with isInitialLoadComplete still false, does not apply
            // limits.
            this.SelectedResultType = this.ResultColumnHeader;
            // All zones start disabled, so the first apply pass in percentage mode draws no zone
            // strips even though default bounds are loaded.
            this.EnableLegend = true;
            this.EnableGreenZone = false;
            this.EnableYellowZone = false;
            this.EnableRedZone = false;

            // Default zone values when percentage zones are allowed
            if (this.isPercentageZonesAllowed)
            {
                // The defaults pass both validators: the control limits rise from -35 through -20
                // and 20 to 35, and the zones satisfy 105 > 95, 90 > 85 and GreenZoneMin 95 >=
                // RedZoneMax 90.
                this.IsPercentageZones = true;
                this.UpperActionLimit = 35;
                this.UpperWarningLimit = 20;
                this.LowerWarningLimit = -20;
                this.LowerActionLimit = -35;
                this.GreenZoneMax = 105;
                this.GreenZoneMin = 95;
                this.RedZoneMax = 90;
                this.RedZoneMin = 85;
            }

            // Starts with an empty green strip; the first successful apply pass sets it.
            this.GreenStripMaxValue = 0;
            this.GreenStripMinValue = 0;

            // From here on, changing SelectedResultType re-runs ApplyLimitSettings.
            this.isInitialLoadComplete = true;
        }

        /// <summary>
        /// Validates the inputs for the current mode, then recomputes every drawn value and
        /// notifies the chart. IsError, IsWarning and the messages are reset at the start of each
        /// call, so only the outcome of the latest call is shown. Validation failures and empty
        /// data return before IsBusy is set, so the busy state changes only on the success path.
        /// </summary>
        private void ApplyLimitSettings()
        {
            this.IsChartEnabled = true;
            // Initial transparency follows the action-limit switches; the percentage branch later
            // forces both sides to transparent.
            this.IsUpperRangeTransparent = !this.EnableUpperActionLimit;
            this.IsLowerRangeTransparent = !this.EnableLowerActionLimit;

            this.IsError = false;
            this.IsWarning = false;
            this.ValidationResultMessages.Clear();
            // Percentage mode checks the zone bounds, and control-limit mode checks the order of
            // the enabled limits. Either failure disables the chart and hides all coloured ranges
            // and lines.
            if (this.isPercentageZones)
            {
                if (!this.AreZoneLimitsValid())
                {
                    this.ClearAllColorRanges();
                    this.IsError = true;
                    this.ValidationResultMessages.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Resource0425, Resources.Resource0442 ?? string.Empty));
                    this.IsChartEnabled = false;
                    return;
                }
            }
            else
            {
                if (!this.AreControlLimitsValid())
                {
                    this.ClearAllColorRanges();
                    this.IsError = true;
                    // The message fills the format resource with four resource texts joined by " <
                    // ".
                    this.ValidationResultMessages.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Resource0425, " " + Resources.Resource0410 + " < " + Resources.Resource0408 + " < " + Resources.Resource0406 + " < " + Resources.Resource0404));
                    this.IsChartEnabled = false;
                    return;
                }
            }

            // With no plotted rows it shows a warning but leaves IsChartEnabled true, unlike the
            // validation errors above.
            var instrumentDataIds = this.ChartPlottingData.Select(dataItem => dataItem.InstrumentDataId).ToList();
            if (!instrumentDataIds.Any())
            {
                this.ClearAllColorRanges();
                this.IsWarning = true;
                this.ValidationResultMessages.Add(Resources.Resource0463);
                return;
            }

            // The processor receives the ids of every plotted row before the unit, minimum and
            // maximum are read from it.
            this.chartDataProcessor.SetSelectedDataIds(instrumentDataIds);
            this.BusyMessage = Resources.Resource0397;
            this.IsBusy = true;
            // Cleared here because SetLowerWarningLimitValue, SetUpperWarningLimitValue and
            // SetLimitsWhenNotEnabled only set these flags to true.
            this.IsUpperRangeYellow = false;
            this.IsLowerRangeYellow = false;
            this.IsUpperRangeGreen = false;
            this.IsLowerRangeGreen = false;

            this.UnitForPlotting = this.chartDataProcessor.GetUnitForPlotting();
            // The Y axis title is the selected entry text, so for result 2 it includes the
            // bracketed unit.
            this.YaxisTitle = this.SelectedResultType;
            if (this.ChartPlottingData.Count > 0)
            {
                // For three rows with XaxisValue 1, 2 and 5, the X range is 1 to 5.
                this.XMinValue = 1;
                this.XMaxValue = this.ChartPlottingData.Max(x => x.XaxisValue);
            }

            // Refilled in place so the bound collection instance stays the same.
            this.ChartLegendColorMap.Clear();
            foreach (var mapItem in this.chartDataProcessor.GetColorMapping(this.ChartPlottingData.ToList()))
            {
                this.ChartLegendColorMap.Add(mapItem);
            }

            if (this.isPercentageZones)
            {
                // Limit lines are hidden in zone mode, and the zone strips are drawn instead.
                this.IsUpperWarningLimitLineVisible = false;
                this.IsUpperActionLimitLineVisible = false;
                this.IsLowerWarningLimitLineVisible = false;
                this.IsLowerActionLimitLineVisible = false;

                // Reset Green Action ranges and set limit values to corresponding parameter set, else they will be same as Warning ranges
                this.GreenStripMaxValue = 0;
                this.GreenStripMinValue = 0;
                this.IsUpperRangeTransparent = true;
                this.IsLowerRangeTransparent = true;
                this.SetMinMaxLimitValuesForPercentZones();
            }
            else
            {
                // Control-limit mode hides every zone strip and shows each limit line exactly when
                // that limit is enabled.
                this.IsRedZoneEnabled = false;
                this.IsGreenZoneEnabled = false;
                this.IsYellowZoneEnabled = false;
                this.IsUpperWarningLimitLineVisible = this.EnableUpperWarningLimit;
                this.IsUpperActionLimitLineVisible = this.EnableUpperActionLimit;
                this.IsLowerWarningLimitLineVisible = this.EnableLowerWarningLimit;
                this.IsLowerActionLimitLineVisible = this.EnableLowerActionLimit;
                this.SetMinMaxLimitValues();
            }

            this.IsBusy = false;
            // Sent only on the success path, after all bound values have been set.
            this.MessengerInstance.Send(new RefreshChartMessage());
        }

        /// <summary>
        /// Puts the chart into a neutral state with no zones, transparent outer bands, no green
        /// strip and no limit lines; both action values collapse onto the warning values.
        /// </summary>
        private void ClearAllColorRanges()
        {
            this.IsGreenZoneEnabled = false;
            this.IsYellowZoneEnabled = false;
            this.IsRedZoneEnabled = false;

            // Reset Green Action ranges and set limit values to corresponding parameter set, else they will be same as Warning ranges
            this.IsUpperRangeTransparent = true;
            this.IsLowerRangeTransparent = true;
            this.IsUpperRangeYellow = false;
            this.IsLowerRangeYellow = false;
            this.IsUpperRangeGreen = false;
            this.IsLowerRangeGreen = false;
            this.GreenStripMaxValue = 0;
            this.GreenStripMinValue = 0;
            this.UpperActionLimitValue = this.UpperWarningLimitValue;
            this.LowerActionLimitValue = this.LowerWarningLimitValue;

            this.IsUpperWarningLimitLineVisible = false;
            this.IsUpperActionLimitLineVisible = false;
            this.IsLowerWarningLimitLineVisible = false;
            this.IsLowerActionLimitLineVisible = false;
        }

        /// <summary>
        /// Checks only the enabled zones. Green and red each need max above min, and whenever
        /// yellow is on, or green and red are both on, green must start at or above the red
        /// maximum. For example, green 95 to 105 with red 85 to 97 fails, since 95 &lt; 97. With no
        /// zone enabled it returns true.
        /// </summary>
        private bool AreZoneLimitsValid()
        {
            var limitsValid = true;
            if (this.EnableGreenZone)
            {
                limitsValid = this.GreenZoneMax > this.GreenZoneMin;
            }

            if (limitsValid && this.EnableRedZone)
            {
                limitsValid = this.RedZoneMax > this.RedZoneMin;
            }

            if (limitsValid)
            {
                if (this.EnableYellowZone || (this.EnableGreenZone && this.EnableRedZone))
                {
                    limitsValid = this.GreenZoneMin >= this.RedZoneMax;
                }
            }

            return limitsValid;
        }

        /// <summary>
        /// Collects the enabled limits in the order lower action, lower warning, upper warning,
        /// upper action, and requires each to be strictly below the next. Limits of -35, -20, 20
        /// and 35 pass. With only the action limits enabled at 10 and 5 it fails, since 10 &gt;= 5,
        /// and equal neighbours fail too. With one or no limit enabled the loop does not run and it
        /// returns true.
        /// </summary>
        private bool AreControlLimitsValid()
        {
            System.Collections.Generic.List<double> lines = new System.Collections.Generic.List<double>();
            if (this.EnableLowerActionLimit)
            {
                lines.Add(this.lowerActionLimit);
            }

            if (this.EnableLowerWarningLimit)
            {
                lines.Add(this.lowerWarningLimit);
            }

            if (this.EnableUpperWarningLimit)
            {
                lines.Add(this.upperWarningLimit);
            }

            if (this.EnableUpperActionLimit)
            {
                lines.Add(this.upperActionLimit);
            }

            for (int i = 0; i < lines.Count - 1; i++)
            {
                if (lines[i] >= lines[i + 1])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Widens the data range by the enabled limits, fills in values for the disabled ones, then
        /// pads Y by 15 percent of the span on each side. Example: data 2 to 8 with only the upper
        /// action limit at 10 gives a range of 2 to 10. The warning values take the action values
        /// 10 and 2, and the lower band turns green. The Y axis runs from 0.8 to 11.2 and the green
        /// strip from 2 to 10.
        /// </summary>
        private void SetMinMaxLimitValues()
        {
            var minValue = this.chartDataProcessor.GetMin(this.ChartPlottingData.ToList<ChartDataItem>());
            var maxValue = this.chartDataProcessor.GetMax(this.ChartPlottingData.ToList<ChartDataItem>());

            // The enabled pass runs first so the disabled pass receives the range already widened
            // by the enabled limits.
            this.SetEnabledLimitValues(ref maxValue, ref minValue);
            this.SetLimitsWhenNotEnabled(maxValue, minValue);

            // When minimum and maximum are equal, the span is zero and YMin equals YMax.
            double scaleValue = Math.Abs(maxValue - minValue);
            this.YMaxValue = maxValue + (0.15 * scaleValue);
            this.YMinValue = minValue - (0.15 * scaleValue);

            // With every limit off, the green flags set by SetLimitsWhenNotEnabled are cleared
            // again and no strip is drawn.
            if (!this.EnableUpperActionLimit && !this.EnableLowerActionLimit && !this.EnableLowerWarningLimit && !this.EnableUpperWarningLimit)
            {
                this.GreenStripMaxValue = 0;
                this.GreenStripMinValue = 0;
                this.IsUpperRangeGreen = false;
                this.IsLowerRangeGreen = false;
                return;
            }

            // We have at least some limits...
            this.GreenStripMaxValue = this.UpperWarningLimitValue;
            this.GreenStripMinValue = this.LowerWarningLimitValue;
        }

        /// <summary>
        /// Action limits are folded in before warning limits, so each warning helper compares
        /// against the range already widened by them. Each helper stores its drawn value and
        /// stretches tempMin and tempMax to include it.
        /// </summary>
        private void SetEnabledLimitValues(ref double tempMax, ref double tempMin)
        {
            if (this.EnableUpperActionLimit)
            {
                this.SetUpperLimitValue(ref tempMax, ref tempMin);
            }

            if (this.EnableLowerActionLimit)
            {
                this.SetLowerLimitValue(ref tempMin, ref tempMax);
            }

            if (this.EnableUpperWarningLimit)
            {
                this.SetUpperWarningLimitValue(ref tempMax, ref tempMin);
            }

            if (this.EnableLowerWarningLimit)
            {
                this.SetLowerWarningLimitValue(ref tempMin, ref tempMax);
            }
        }

        /// <summary>
        /// Disabled action limits sit at the widened range edges, and a disabled warning limit
        /// takes the action value on its side. If both limits on a side are off, that band is
        /// marked green. The range arrives by value, so the caller's copies are unchanged.
        /// </summary>
        private void SetLimitsWhenNotEnabled(double tempMax, double tempMin)
        {
            if (!this.EnableUpperActionLimit)
            {
                this.UpperActionLimitValue = tempMax;
            }

            if (!this.EnableLowerActionLimit)
            {
                this.LowerActionLimitValue = tempMin;
            }

            if (!this.EnableUpperWarningLimit)
            {
                this.UpperWarningLimitValue = this.UpperActionLimitValue;
                if (!this.EnableUpperActionLimit)
                {
                    this.IsUpperRangeGreen = true;
                }
            }

            if (!this.EnableLowerWarningLimit)
            {
                this.LowerWarningLimitValue = this.LowerActionLimitValue;
                if (!this.EnableLowerActionLimit)
                {
                    this.IsLowerRangeGreen = true;
                }
            }
        }

        /// <summary>
        /// When the lower action limit is off, the lower band turns yellow, and a warning value
        /// below the data minimum also becomes the drawn lower action value and the new minimum.
        /// With a data minimum of 3 and a lower warning of 1, LowerActionLimitValue and tempMin
        /// become 1. With a lower warning of 4 the minimum stays 3.
        /// </summary>
        private void SetLowerWarningLimitValue(ref double tempMin, ref double tempMax)
        {
            this.LowerWarningLimitValue = this.LowerWarningLimit;
            if (!this.EnableLowerActionLimit)
            {
                // Switch colors of ranges
                this.IsLowerRangeYellow = true;

                if (this.LowerWarningLimitValue < tempMin)
                {
                    this.LowerActionLimitValue = tempMin = this.LowerWarningLimitValue;
                }
            }

            // Also stretches the maximum, so a lower warning placed above every data point still
            // lies inside the Y range.
            tempMax = Math.Max(tempMax, this.LowerWarningLimitValue);
        }

        /// <summary>
        /// Mirror of the lower warning helper for the top side. Without an upper action limit the
        /// upper band turns yellow, and a warning above the data maximum becomes the drawn upper
        /// action value and the new maximum.
        /// </summary>
        private void SetUpperWarningLimitValue(ref double tempMax, ref double tempMin)
        {
            this.UpperWarningLimitValue = this.UpperWarningLimit;
            if (!this.EnableUpperActionLimit)
            {
                // Switch colors of ranges
                this.IsUpperRangeYellow = true;

                if (this.UpperWarningLimitValue > tempMax)
                {
                    this.UpperActionLimitValue = tempMax = this.UpperWarningLimitValue;
                }
            }

            // Stretches the minimum, so an upper warning below every data point still stays in
            // range.
            tempMin = Math.Min(tempMin, this.UpperWarningLimitValue);
        }

        /// <summary>
        /// Stores the user value as drawn and stretches both ends of the range, so the limit is
        /// visible wherever it lies relative to the data.
        /// </summary>
        private void SetLowerLimitValue(ref double tempMin, ref double tempMax)
        {
            this.LowerActionLimitValue = this.LowerActionLimit;
            tempMin = Math.Min(tempMin, this.LowerActionLimitValue);
            tempMax = Math.Max(tempMax, this.LowerActionLimitValue);
        }

        /// <summary>
        /// Same as SetLowerLimitValue, applied to the upper action limit.
        /// </summary>
        private void SetUpperLimitValue(ref double tempMax, ref double tempMin)
        {
            this.UpperActionLimitValue = this.UpperActionLimit;
            tempMax = Math.Max(tempMax, this.UpperActionLimitValue);
            tempMin = Math.Min(tempMin, this.UpperActionLimitValue);
        }

        /// <summary>
        /// Copies the enabled zones to their strips, widens the data range by their bounds and pads
        /// Y by 5 percent of the span on each side. Example with the default bounds, all zones
        /// enabled and data from 92 to 101: green widens the range to 92..105 and red to 85..105,
        /// and yellow adds nothing. The span of 20 gives a Y axis from 84 to 106.
        /// </summary>
        private void SetMinMaxLimitValuesForPercentZones()
        {
            var minValue = this.chartDataProcessor.GetMin(this.ChartPlottingData.ToList<ChartDataItem>());
            var maxValue = this.chartDataProcessor.GetMax(this.ChartPlottingData.ToList<ChartDataItem>());
            this.IsRedZoneEnabled = this.EnableRedZone;
            this.IsGreenZoneEnabled = this.EnableGreenZone;
            this.IsYellowZoneEnabled = this.EnableYellowZone;
            if (this.EnableGreenZone)
            {
                this.GreenPercentStripMaxValue = this.GreenZoneMax;
                this.GreenPercentStripMinValue = this.GreenZoneMin;
                maxValue = Math.Max(maxValue, this.GreenZoneMax);
                minValue = Math.Min(minValue, this.GreenZoneMin);
            }

            if (this.EnableRedZone)
            {
                // The red strip stops 0.001 short of RedZoneMax and the yellow strip 0.001 short
                // of GreenZoneMin, so neighbouring strips never share an edge value; with the
                // defaults the edges are 89.999, 90, 94.999 and 95.
                this.RedPercentStripMaxValue = this.RedZoneMax - 0.001;
                this.RedPercentStripMinValue = this.RedZoneMin;
                minValue = Math.Min(minValue, this.RedZoneMin);
                maxValue = Math.Max(maxValue, this.RedZoneMax);
            }

            // Yellow takes its bounds from GreenZoneMin and RedZoneMax even when those zones are
            // disabled; the validator requires GreenZoneMin >= RedZoneMax whenever yellow is on.
            if (this.EnableYellowZone)
            {
                this.YellowPercentStripMaxValue = this.GreenZoneMin - 0.001;
                this.YellowPercentStripMinValue = this.RedZoneMax;
                minValue = Math.Min(minValue, this.RedZoneMax);
                maxValue = Math.Max(maxValue, this.GreenZoneMin);
            }

            double scaleValue = Math.Abs(maxValue - minValue);
            this.YMaxValue = maxValue + (0.05 * scaleValue);
            this.YMinValue = minValue - (0.05 * scaleValue);
        }

        /// <summary>
        /// Asks for a target file, exports the chart there and shows a confirmation; a cancelled
        /// dialog does nothing. Any exception from the dialog or the export is shown in a message
        /// box and logged, and it clears the busy state.
        /// </summary>
        private void ExecuteSaveToImage(ChartControl chart)
        {
            try
            {
                string messageText = Resources.Resource0399;
                // The dialog does not prompt to create the file or require it to exist, but it
                // prompts before overwriting and adds an extension; the filter offers JPEG, BMP,
                // GIF and PNG.
                var settings = new SaveFileDialogSettings
                {
                    CreatePrompt = false,
                    CheckFileExists = false,
                    OverwritePrompt = true,
                    Filter = "JPEG Image|*.jpg|Bitmap Image|*.bmp|GIF Image|*.gif|PNG Image|*.png",
                    AddExtension = true
                };

                bool? dialogResult = this.dialogService.ShowSaveFileDialog(this, settings);
                if (dialogResult == true)
                {
                    this.IsBusy = true;
                    this.BusyMessage = Resources.Resource0007;
                    // The chosen file name is passed unchanged to ExportToImage.
                    chart.ExportToImage(settings.FileName);
                    this.IsBusy = false;

                    this.dialogService.ShowMessageBox(this, messageText,
                                                        Resources.Resource0001, MessageBoxButton.OK,
                                                        MessageBoxImage.Asterisk, MessageBoxResult.None);
                }
            }
            catch (Exception ex)
            {
                this.dialogService.ShowMessageBox(this, ex.Message, Resources.Resource0001,
                                                            MessageBoxButton.OK, MessageBoxImage.Error,
                                                            MessageBoxResult.None);
                this.Logger.LogError(ex);
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Renders the chart into a memory stream, builds a Bitmap from it and places that on the
        /// Windows Forms clipboard. Errors are shown and logged, and they clear the busy state.
        /// </summary>
        private void ExecuteCopyToClipboard(ChartControl chartControl)
        {
            Stream imageStream = null;
            try
            {
                imageStream = new MemoryStream();
                chartControl.ExportToImage(imageStream);
                // Rewinds after the export so the Bitmap reads the image from its start.
                imageStream.Seek(0, SeekOrigin.Begin);
                this.IsBusy = true;
                using (var bitMap = new System.Drawing.Bitmap(imageStream))
                {
                    // Once the Bitmap exists, the local is cleared, so the finally block disposes
                    // the stream only if the failure came before that point.
                    imageStream = null;
                    clipBoard.SetImage(bitMap);
                    this.BusyMessage = Resources.Resource0398;
                }

                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                this.dialogService.ShowMessageBox(this, ex.Message, Resources.Resource0001,
                                                        MessageBoxButton.OK, MessageBoxImage.Error,
                                                        MessageBoxResult.None);
                this.Logger.LogError(ex);
                this.IsBusy = false;
            }
            finally
            {
                imageStream?.Dispose();
                imageStream = null;
            }
        }

        /// <summary>
        /// A grid row may be unselected only while at least one plotted row exists.
        /// </summary>
        private void CanUnSelectRow(CanUnselectRowEventArgs e)
        {
            e.CanUnselectRow = this.ChartPlottingData.Count > 0;
        }
        #endregion

        /// <summary>
        /// Member of IModalDialogViewModel; the setter is private and raises a change notification.
        /// </summary>
        public bool? DialogResult
        {
            get => this.dialogResult;

            private set
            {
                this.dialogResult = value;
                this.OnPropertyChanged(nameof(this.DialogResult));
            }
        }
    }
}
