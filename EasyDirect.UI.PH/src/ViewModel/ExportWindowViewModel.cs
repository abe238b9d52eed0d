namespace EasyDirect.UI.PH.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.UI.Common.Commands;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.DialogService;
    using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
    using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;
    using EasyDirect.UI.PH.Helpers;

    /// <summary>
    /// ViewModel for the export view.
    /// </summary>
    /// <seealso cref="EasyDirect.UI.PH.ViewModel.EasyDirectPhViewModelBase" />
    /// <seealso cref="IModalDialogViewModel" />
    public class ExportWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        /// <summary>
        /// The dialog service
        /// </summary>
        private readonly IDialogService dialogService;

        /// <summary>
        /// The export all data
        /// </summary>
        private bool exportAllData;

        /// <summary>
        /// The export selected data
        /// </summary>
        private bool exportSelectedData;

        /// <summary>
        /// The export all instrument data
        /// </summary>
        private bool exportAllInstrumentData;

        /// <summary>
        /// The csv type selected
        /// </summary>
        private bool csvTypeSelected;

        /// <summary>
        /// The dialog result
        /// </summary>
        private bool? dialogResult;

        /// <summary>
        /// The selected delimiter type
        /// </summary>
        private DelimiterTypes selectedDelimiterType;

        /// <summary>
        /// The export file type
        /// </summary>
        private int exportFileType;
        private string regexMaskForFilenamePrefix;
        private string exportFolderPath;
        private string fileNamePrefix;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportWindowViewModel" /> class.
        /// </summary>
        /// <param name="dialogService">Dialog service.</param>
        public ExportWindowViewModel(IDialogService dialogService)
        {
            // A null dialog service is treated as fatal because every command here depends on it.
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");
            this.dialogService = dialogService;

            // Cancel sets false, which closes the dialog without an export.
            this.CancelCommand = new RelayCommand(() =>
            {
                this.DialogResult = false;
            });

            this.OkCommand = new RelayCommand(this.ExecuteOkCommand, this.CanExecuteOkCommand);

            this.SelectFolderCommand = new RelayCommand(this.SelectExportFolder);

            //Initialise exportFileType to csv.
            this.exportFileType = (int)ExportType.Csv;
            // The first entry of the delimiter list is the default; this throws if the list is
            // empty. The property is recreated on every read, so each access builds a new list.
            this.SelectedDelimiterType = (DelimiterTypes)this.DelimiterTypesCollection.First().Value;
            this.exportAllInstrumentData = false;
            this.exportAllData = false;
            this.exportSelectedData = true;

            // Allows 0 to 24 characters, none of which may be a backslash, slash, colon, star,
            // question mark, double quote, space, angle bracket or pipe. In a verbatim string ""
            // is one quote character. For example "Run_01" passes and "a/b" does not.
            this.RegexMaskForFilenamePrefix = @"[^\\/:*?"" <>|]{0,24}";
            // Kept in line with the CSV default set above, because the setter that normally keeps
            // the two in step is bypassed.
            this.IsCSVTypeSelected = true;
        }

        /// <summary>
        /// Executes the ok command.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // Validation order matters: an empty path is reported first, then a missing folder,
            // then missing write access, and only then the overwrite prompt. Each failure returns
            // without setting DialogResult, so the dialog stays open.
            if (string.IsNullOrWhiteSpace(this.ExportFileOrFolderPath))
            {
                this.dialogService.ShowMessageBox(
                                        this,
                                        Resources.Resource0501,
                                        Resources.Resource0001,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand,
                                        MessageBoxResult.OK);
                return;
            }

            // The folder and write checks run on the folder that receives the export. For a file
            // that is its parent folder; in all-instruments mode it is the chosen folder itself.
            string exportFolder = this.ExportAllInstrumentData
                ? this.ExportFileOrFolderPath
                : System.IO.Path.GetDirectoryName(this.ExportFileOrFolderPath);
            if (!System.IO.Directory.Exists(exportFolder))
            {
                this.dialogService.ShowMessageBox(
                                        this,
                                        Resources.Resource0378,//path not found...
                                        Resources.Resource0001,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand,
                                        MessageBoxResult.None);
                return;
            }

            if(!Utility.FileAccessChecker.CanWriteToFolder(exportFolder))
            {
                this.dialogService.ShowMessageBox(
                                        this,
                                        Resources.Resource0506,//access denied
                                        Resources.Resource0001,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand,
                                        MessageBoxResult.OK);
                return;
            }

            // Existing-file check applies only to single-file exports; in all-instruments mode the
            // path names a folder, so no overwrite prompt is shown. Answering anything but Yes
            // leaves the dialog open with the path unchanged.
            if (!this.ExportAllInstrumentData && System.IO.File.Exists(this.ExportFileOrFolderPath))
            {
                if (!this.dialogService.ShowMessageBox(
                    this,
                    Resources.Resource0507, // "This file already exists, do you want to replace? "
                    Resources.Resource0001,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning,
                    MessageBoxResult.No).Equals(MessageBoxResult.Yes))
                {
                    return;
                }
            }

            // Setting true raises the change notification that closes the modal dialog with
            // success.
            this.DialogResult = true;
        }

        /// <summary>
        /// Resets export file and Folder path .
        /// </summary>
        private void ResetExportPath()
        {
            this.ExportFileOrFolderPath = string.Empty;
        }

        /// <summary>
        /// Determines whether this instance [can execute ok command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute ok command]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteOkCommand()
        {
            // The command is always enabled.
            return true;
        }

        #region "Properties"
        /// <summary>
        /// Gets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public RelayCommand OkCommand { get; private set; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets the select folder command.
        /// </summary>
        /// <value>
        /// The folder command.
        /// </value>
        public RelayCommand SelectFolderCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [export all data].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export all data]; otherwise, <c>false</c>.
        /// </value>
        public bool ExportAllData
        {
            get
            {
                return this.exportAllData;
            }

            set
            {
                this.exportAllData = value;
                this.OnPropertyChanged("ExportAllData");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [export selected data].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export selected data]; otherwise, <c>false</c>.
        /// </value>
        public bool ExportSelectedData
        {
            get
            {
                return this.exportSelectedData;
            }

            set
            {
                this.exportSelectedData = value;
                this.OnPropertyChanged("ExportSelectedData");
            }
        }

        /// <summary>
        /// Gets or sets the type of the export file.
        /// </summary>
        /// <value>
        /// The type of the export file.
        /// </value>
        public int ExportFileType
        {
            get
            {
                return this.exportFileType;
            }

            set
            {
                // Switching format clears a chosen file path because its extension would no longer
                // match the new format. In all-instruments mode the path is a folder, which holds
                // for any format, so it is kept.
                if (value != this.exportFileType && !this.ExportAllInstrumentData)
                {
                    this.ResetExportPath();
                }

                this.exportFileType = value;
                // Only CSV counts as the CSV type; every other value, including unknown ones,
                // clears IsCSVTypeSelected.
                if (this.exportFileType == (int)ExportType.Csv)
                {
                    this.IsCSVTypeSelected = true;
                }
                else
                {
                    this.IsCSVTypeSelected = false;
                }

                this.OnPropertyChanged("ExportFileType");
            }
        }

        /// <summary>
        /// Gets or sets the type of the selected delimiter.
        /// </summary>
        /// <value>
        /// The type of the selected delimiter.
        /// </value>
        public DelimiterTypes SelectedDelimiterType
        {
            get
            {
                return this.selectedDelimiterType;
            }

            set
            {
                this.selectedDelimiterType = value;
                this.OnPropertyChanged("SelectedDelimiterType");
            }
        }

        /// <summary>
        /// Gets the export types collection.
        /// </summary>
        /// <value>
        /// The export types collection.
        /// </value>
        public List<FormatEnumHelper> ExportTypesCollection
        {
            get
            {
                return EnumToLocalizationHelper.GetExportTypes();
            }
        }

        /// <summary>
        /// Gets the delimiter types collection.
        /// </summary>
        /// <value>
        /// The delimiter types collection.
        /// </value>
        public List<FormatEnumHelper> DelimiterTypesCollection
        {
            get
            {
                return EnumToLocalizationHelper.GetDelimiter();
            }
        }

        /// <summary>
        /// Gets the dialog result.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return this.dialogResult;
            }

            private set
            {
                this.dialogResult = value;
                this.OnPropertyChanged("DialogResult");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the csv type is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the csv type is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCSVTypeSelected
        {
            get
            {
                return this.csvTypeSelected;
            }

            private set
            {
                this.csvTypeSelected = value;
                this.OnPropertyChanged("IsCSVTypeSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [export all instrument data].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export all instrument data]; otherwise, <c>false</c>.
        /// </value>
        public bool ExportAllInstrumentData
        {
            get
            {
                return this.exportAllInstrumentData;
            }

            set
            {
                // Toggling all-instruments mode switches the path between a file and a folder, so
                // any earlier selection is cleared. Setting the same value keeps it.
                if (value != this.exportAllInstrumentData)
                {
                    this.ResetExportPath();
                }

                this.exportAllInstrumentData = value;
                this.OnPropertyChanged(nameof(this.ExportAllInstrumentData));
            }
        }

        /// <summary>
        /// Gets or sets the user input mask. The input filter.
        /// </summary>
        /// <value>
        /// The file name prefix mask.
        /// </value>
        public string RegexMaskForFilenamePrefix
        {
            get
            {
                return this.regexMaskForFilenamePrefix;
            }

            set
            {
                this.regexMaskForFilenamePrefix = value;
                this.OnPropertyChanged(nameof(this.RegexMaskForFilenamePrefix));
            }
        }

        public string ExportFileOrFolderPath
        {
            get { return exportFolderPath; }
            set
            {
                exportFolderPath = value;
                OnPropertyChanged(nameof(ExportFileOrFolderPath));
            }
        }

        public string FileNamePrefix
        {
            get
            {
                return this.fileNamePrefix;
            }
            set
            {
                // Notifies only on an actual change.
                if (this.fileNamePrefix != value)
                {
                    this.fileNamePrefix = value;
                    OnPropertyChanged("FileNamePrefix");
                }
            }
        }
        #endregion

        /// <summary>
        /// Selects the export folder.
        /// </summary>
        private void SelectExportFolder()
        {
            // Selected and all data are written to one file, so a file path is asked for;
            // all-instruments export takes a folder. If none of the three options is set, the path
            // is left unchanged.
            if (this.ExportSelectedData || this.ExportAllData)
            {
                this.ExportFileOrFolderPath = this.GetFilePathFromUser((ExportType)this.ExportFileType);
            }
            else if(this.ExportAllInstrumentData)
            {
                this.ExportFileOrFolderPath = this.GetFolderPathFromUser();
            }
        }

        private string GetFolderPathFromUser()
        {
            var dialogSettings = new FolderBrowserDialogSettings
            {
                ShowNewFolderButton = true
            };

            // Only an explicit true counts; false or null (dialog dismissed) returns an empty
            // path.
            var dialogResult = this.dialogService.ShowFolderBrowserDialog(this, dialogSettings);
            if (dialogResult == true)
            {
                return dialogSettings.SelectedPath;
            }

            // An empty result replaces any earlier path, so cancelling the browser clears the
            // selection.
            return string.Empty;
        }

        private string GetFilePathFromUser(ExportType selectedFileType)
        {
            // Overwrite is not prompted here because ExecuteOkCommand asks before replacing an
            // existing file, which avoids asking twice.
            var dialogSettings = new SaveFileDialogSettings
            {
                CheckFileExists = false,
                OverwritePrompt = false,
                CreatePrompt = false,
                RestoreDirectory = true
            };
            // Set filter and defaultExt based on export format
            if (selectedFileType == ExportType.Csv)
            {
                dialogSettings.Filter = "Comma Seperated File (*.csv)|*.csv";
                dialogSettings.DefaultExt = ".csv";
            }
            else if (selectedFileType == ExportType.Excel)
            {
                dialogSettings.Filter = "Excel (*.xlsx)|*.xlsx";
                dialogSettings.DefaultExt = ".xlsx";
            }
            var dialogResult = this.dialogService.ShowSaveFileDialog(this, dialogSettings);
            if (dialogResult == true)
            {
                //user input may be wrong.
                if (System.IO.Path.GetExtension(dialogSettings.FileName)?.Equals(dialogSettings.DefaultExt, StringComparison.OrdinalIgnoreCase) != true)
                {
                    this.dialogService.ShowMessageBox(
                                                this,
                                                Resources.Resource0508, //  "File name must end with the selected file extension."
                                                Resources.Resource0001,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Hand,
                                                MessageBoxResult.OK);
                    return string.Empty;
                }

                return dialogSettings.FileName;
            }
            // Cancelling the save dialog also clears the previously chosen path.
            return string.Empty;
        }
    }
}
