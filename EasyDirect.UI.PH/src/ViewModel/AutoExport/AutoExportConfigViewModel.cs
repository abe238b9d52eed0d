/*
 * View model for the modal auto-export settings dialog. On construction it reads the configuration
 * DTO from the service through IWCFConsumer and spreads it onto bindable properties, or onto
 * defaults when the service returns null. Saving copies the properties back into that same DTO,
 * checks the folder locally and through the service, saves the DTO, and sets DialogResult to true.
 * Three pieces of state link loading to saving: the DTO field, the isStartTimeChanged flag raised
 * by the Interval and StartTime setters, and the enabled status recorded at load. Service faults
 * and other exceptions become error message boxes instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
using EasyDirect.UI.PH.Exceptions;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ServiceProxy;

namespace EasyDirect.UI.PH.ViewModel.AutoExport
{
    public class AutoExportConfigViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        private ExportType selectedExportType;
        private DelimiterTypes selectedDelimiterType;
        /// <summary>
        /// Starts at 1, a value that CanSaveAutoExportConfiguration accepts for hourly mode.
        /// </summary>
        private int interval = 1;
        private DateTime startTime;
        private bool isAutoExportEnabled;
        private bool isHourlyAutoExportEnabled;
        private bool isImmediateAutoExport;
        private bool csvTypeSelected;
        private string exportFolderPath;
        private IWCFConsumer wcfConsumer;
        private readonly IDialogService dialogService;
        private bool? dialogResult;
        private AutoExportConfigurationDto autoExportConfiguration;
        private DateTime? lastExportedTime;
        private DateTime? configuredStartTime;
        private string stringErrorMsg;
        private string autoExportPrefix;
        /// <summary>
        /// Set by the Interval and StartTime setters whenever their value changes, including during
        /// loading, and never cleared. RetriveAutoExportConfiguration writes the hourly schedule
        /// only while this is true.
        /// </summary>
        private bool isStartTimeChanged = false;
        /// <summary>
        /// The enabled state as loaded; a save that changes it clears LastExportedTime in the DTO.
        /// </summary>
        private bool initialEnabledStatus;

        public AutoExportConfigViewModel(IWCFConsumer consumer, IDialogService dialogService)
        {
            ContractChecks.Requires<EasyDirectFatalException>(consumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            wcfConsumer = consumer;
            this.dialogService = dialogService;
            SelectExportFolderCommand = new RelayCommand(SelectExportFolder);
            SaveAutoExportCommand = new RelayCommand(SaveAutoExportConfiguration, CanSaveAutoExportConfiguration);
            CancelAutoExportCommand = new RelayCommand(() => { DialogResult = false; });

            // Runs after the commands exist, so a load failure can already show a message box
            // while the view model is still being constructed.
            LoadAutoExportConfiguration();
        }

        public ICommand SelectExportFolderCommand { get; private set; }
        public ICommand SaveAutoExportCommand { get; set; }
        public ICommand CancelAutoExportCommand { get; set; }

        public string RegexMaskForFilenamePrefix
        {
            get
            {
                // Matches up to 24 characters, none of which is a backslash, slash, colon,
                // asterisk, question mark, double quote, space, angle bracket or pipe.
                return @"[^\\/:*?"" <>|]{0,24}";
            }
        }

        public DateTime MinDateTime
        {
            get
            {
                // Before any export, or when no export time was loaded, the earliest selectable
                // time is today at midnight.
                return lastExportedTime ?? DateTime.Now.Date;
            }
        }
        public string DateTimePattern
        {
            get
            {
                return ConfigurationHelper.DateTimePattern;
            }
        }

        public List<FormatEnumHelper> FileFormatTypes
        {
            get { return EnumToLocalizationHelper.GetExportTypes(); }
        }

        public List<FormatEnumHelper> DelimiterTypesCollection
        {
            get { return EnumToLocalizationHelper.GetDelimiter(); }
        }

        public ExportType SelectedExportType
        {
            get
            {
                return selectedExportType;
            }
            set
            {
                selectedExportType = value;
                // Keeps IsCSVTypeSelected in step, so only the CSV format reports true.
                if (selectedExportType == ExportType.Csv)
                {
                    IsCSVTypeSelected = true;
                }
                else
                {
                    IsCSVTypeSelected = false;
                }

                OnPropertyChanged("SelectedExportType");
            }
        }


        public bool IsCSVTypeSelected
        {
            get
            {
                return csvTypeSelected;
            }

            private set
            {
                csvTypeSelected = value;
                OnPropertyChanged("IsCSVTypeSelected");
            }
        }

        public DelimiterTypes SelectedDelimiterType
        {
            get
            {
                return selectedDelimiterType;
            }
            set
            {
                selectedDelimiterType = value;
                OnPropertyChanged("SelectedDelimiterType");
            }
        }

        public string AutoExportPrefix
        {
            get
            {
                return autoExportPrefix;
            }
            set
            {
                autoExportPrefix = value;
                OnPropertyChanged("AutoExportPrefix");
            }
        }

        public string Header
        {
            get
            {
                // Any {0} placeholder in Resource0376 is filled with an empty string.
                return string.Format(CultureInfo.InvariantCulture, Resources.Resource0376, string.Empty);
            }
        }

        public string LastExportedTime
        {
            get
            {
                if (lastExportedTime == null)
                {
                    return string.Empty;
                }

                // Formatted with the invariant culture, unlike DateTimeDisplayFormat, which uses
                // the binding's culture.
                return lastExportedTime.Value.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture);
            }
        }

        public string LastConfiguredStartTime
        {
            get
            {
                // Only set when an hourly configuration was loaded, so this is empty for immediate
                // or default configurations.
                if (configuredStartTime == null)
                {
                    return string.Empty;
                }

                return configuredStartTime.Value.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.InvariantCulture);
            }
        }

        public int Interval
        {
            get
            {
                return interval;
            }
            set
            {
                // Any change, even one made while loading, marks the schedule as edited.
                if (interval != value)
                {
                    isStartTimeChanged = true;
                }

                interval = value;
                OnPropertyChanged("Interval");
            }
        }

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                // Both load paths set this to DateTime.Now, which differs from the default value,
                // so the flag is already true after any successful load.
                if (startTime != value)
                {
                    isStartTimeChanged = true;
                }
                startTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public string ExportFolderPath
        {
            get
            {
                return exportFolderPath;
            }
            set
            {
                exportFolderPath = value;
                OnPropertyChanged("ExportFolderPath");
            }
        }
        public bool IsAutoExportEnabled
        {
            get
            {
                return isAutoExportEnabled;
            }
            set
            {
                isAutoExportEnabled = value;
                OnPropertyChanged("IsAutoExportEnabled");
            }
        }

        public bool IsImmediateAutoExport
        {
            get
            {
                return isImmediateAutoExport;
            }

            set
            {
                isImmediateAutoExport = value;

                OnPropertyChanged("IsImmediateAutoExport");
            }
        }
        public bool IsHourlyAutoExportEnabled
        {
            get
            {
                return isHourlyAutoExportEnabled;
            }

            set
            {
                isHourlyAutoExportEnabled = value;

                OnPropertyChanged("IsHourlyAutoExportEnabled");
            }
        }

        private void SelectExportFolder()
        {
            // The dialog opens on the current path; a cancelled or null result leaves
            // ExportFolderPath unchanged.
            var folderBrowserDialogSettings = new FolderBrowserDialogSettings { SelectedPath = ExportFolderPath };
            bool? result = dialogService.ShowFolderBrowserDialog(this, folderBrowserDialogSettings);
            if (result == true)
            {
                ExportFolderPath = folderBrowserDialogSettings.SelectedPath;
            }
        }

        private void ApplyDefaultConfiguration()
        {
            // A fresh DTO is needed because RetriveAutoExportConfiguration writes into this
            // instance on save.
            autoExportConfiguration = new AutoExportConfigurationDto();
            IsImmediateAutoExport = true;
            // First() takes the first entry of each localized list and throws if a list is empty.
            SelectedExportType = (ExportType)FileFormatTypes.First().Value;
            SelectedDelimiterType = (DelimiterTypes)DelimiterTypesCollection.First().Value;
            AutoExportPrefix = string.Empty;
            ExportFolderPath = ConfigurationHelper.ExportFolder;
            StartTime = DateTime.Now;
        }

        private void ApplyAutoExportConfiguration()
        {
            if (autoExportConfiguration != null)
            {
                IsAutoExportEnabled = autoExportConfiguration.IsAutoExportEnabled;
                ExportFolderPath = autoExportConfiguration.ExportPath;
                SelectedExportType = autoExportConfiguration.ExportFileFormat;
                SelectedDelimiterType = autoExportConfiguration.DelimiterType;
                StartTime = DateTime.Now;
                lastExportedTime = autoExportConfiguration.LastExportedTime;
                // MinDateTime reads the field just assigned, so its change is raised by hand.
                OnPropertyChanged("MinDateTime");
                AutoExportPrefix = autoExportConfiguration.AutoExportPrefix;
                // The two mode flags are only ever set to true here. A schedule mode other than
                // Hourly or Immediate leaves both false, so Save stays disabled until one is
                // chosen.
                if (autoExportConfiguration.AutoExportScheduleMode == AutoScheduleModes.Hourly)
                {
                    IsHourlyAutoExportEnabled = true;
                    Interval = autoExportConfiguration.ExportDuration;
                    configuredStartTime = autoExportConfiguration.StartTime;
                }
                else if (autoExportConfiguration.AutoExportScheduleMode == AutoScheduleModes.Immediate)
                {
                    IsImmediateAutoExport = true;
                }
            }
        }

        private void RetriveAutoExportConfiguration()
        {
            // Id 1 and an empty instrument Guid are always written, matching the Guid.Empty used
            // when loading.
            autoExportConfiguration.AutoExportId = 1;
            autoExportConfiguration.InstrumentId = Guid.Empty;
            autoExportConfiguration.IsAutoExportEnabled = IsAutoExportEnabled;
            autoExportConfiguration.ExportPath = ExportFolderPath;
            autoExportConfiguration.ExportFileFormat = SelectedExportType;
            autoExportConfiguration.DelimiterType = SelectedDelimiterType;
            autoExportConfiguration.AutoExportPrefix = AutoExportPrefix;

            // Hourly takes priority when both flags are true and returns before the immediate
            // branch. Example: hourly with Interval 3 writes ExportDuration 3, the picker's
            // StartTime and the Hourly mode. When the flag is false, the stored schedule fields
            // are left as loaded.
            if (IsHourlyAutoExportEnabled && isStartTimeChanged)
            {
                autoExportConfiguration.ExportDuration = Interval;
                autoExportConfiguration.StartTime = StartTime;
                autoExportConfiguration.AutoExportScheduleMode = AutoScheduleModes.Hourly;
                return;
            }

            if (IsImmediateAutoExport)
            {
                autoExportConfiguration.AutoExportScheduleMode = AutoScheduleModes.Immediate;
                // Immediate mode stores a duration of -1 and the moment of saving as its start
                // time.
                autoExportConfiguration.ExportDuration = -1;
                autoExportConfiguration.StartTime = DateTime.Now;
            }
        }

        public void LoadAutoExportConfiguration()
        {
            try
            {
                // A null result is not an error; the dialog falls back to defaults.
                autoExportConfiguration = wcfConsumer.GetAutoExportConfiguration(Guid.Empty);

                if (autoExportConfiguration != null)
                {
                    ApplyAutoExportConfiguration();
                }
                else
                {
                    ApplyDefaultConfiguration();
                }

                // Read from the field after applying, so this is the enabled state the dialog
                // opened with; the defaults leave it false.
                initialEnabledStatus = isAutoExportEnabled;
            }
            catch (FaultException fe)
            {
                stringErrorMsg = string.Empty;

                ExceptionDetails exceptionDetail = ExtractExceptionFromFault.ExtractException(fe);
                // Only fatal and failure faults carry a message to show; any other fault kind ends
                // with an empty message and no box.
                if (exceptionDetail.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                {
                    stringErrorMsg = exceptionDetail.Message;
                }
                else if (exceptionDetail.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                {
                    stringErrorMsg = exceptionDetail.Message;
                }
            }
            catch (Exception e)
            {
                stringErrorMsg = e.Message;
            }

            if (!string.IsNullOrEmpty(stringErrorMsg))
            {
                dialogService.ShowMessageBox(this, stringErrorMsg, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// This method saves auto export configuration values through the service
        /// </summary>
        private void SaveAutoExportConfiguration()
        {
            BusyMessage = Resources.Resource0377;
            IsBusy = true;
            try
            {
                RetriveAutoExportConfiguration();
                // Folder checks run only when auto export is enabled. Existence is checked first,
                // as seen from this machine. Writability is then checked by the service, which is
                // asked only when the folder exists locally.
                if (autoExportConfiguration.IsAutoExportEnabled && !Directory.Exists(autoExportConfiguration.ExportPath))
                {
                    dialogService.ShowMessageBox(this, Resources.Resource0378, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                    IsBusy = false;
                }
                else if (autoExportConfiguration.IsAutoExportEnabled && !wcfConsumer.IsFolderWritableFromService(autoExportConfiguration.ExportPath))
                {
                    dialogService.ShowMessageBox(this, Resources.Resource0380, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                    IsBusy = false;
                }
                else
                {
                    // Turning auto export on or off, compared with the loaded state, clears
                    // LastExportedTime in the DTO before saving.
                    if (!(isAutoExportEnabled == initialEnabledStatus))
                    {
                        autoExportConfiguration.LastExportedTime = null;
                        OnPropertyChanged("MinDateTime");
                    }

                    wcfConsumer.SaveAutoExportConfiguration(autoExportConfiguration);
                    IsBusy = false;
                    dialogService.ShowMessageBox(this, Resources.Resource0379, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    // Set to true only after the service save and the success box; Cancel sets
                    // false instead.
                    DialogResult = true;
                }
            }
            catch (FaultException fe)
            {
                // IsBusy is reset separately on each exit path because there is no finally block.
                IsBusy = false;
                stringErrorMsg = string.Empty;

                ExceptionDetails exceptionDetail = ExtractExceptionFromFault.ExtractException(fe);
                if (exceptionDetail.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                {
                    stringErrorMsg = exceptionDetail.Message;
                }
                else if (exceptionDetail.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                {
                    stringErrorMsg = exceptionDetail.Message;
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                stringErrorMsg = e.Message;
            }

            if (!string.IsNullOrEmpty(stringErrorMsg))
            {
                dialogService.ShowMessageBox(this, stringErrorMsg, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                // Cleared after showing, so a later save does not repeat the message.
                stringErrorMsg = string.Empty;
            }
        }

        private bool CanSaveAutoExportConfiguration()
        {
            // Example: hourly with Interval 24 and a folder path can be saved, while Interval 0 or
            // 25, or an empty path, disables Save. Immediate mode ignores Interval.
            return (IsImmediateAutoExport || (IsHourlyAutoExportEnabled && Interval > 0 && Interval < 25)) && !string.IsNullOrEmpty(ExportFolderPath);
        }

        /// <summary>
        /// Result of the the dialog.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }
            private set
            {
                dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }
    }
}
