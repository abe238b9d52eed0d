namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using EasyDirect.UI.Controls.EasyDirectMsgBox;
    using Data;
    using Services;
    
    using Infrastructure;
    using Infrastructure.Helpers;
    using Prism.Commands;

    using EasyDirectpH_Common.Enum;
    using EasyDirectpH_Common.Database;
    using Modules.States;

    /// <summary>
    /// The summary page ViewModel.
    /// </summary>
    public class SummaryViewModel : LocalizeService, INotifyPropertyChanged
    {
        private string installationfilepath = string.Empty;

        /// <summary>
        /// The navigation service
        /// </summary>
        private readonly INavigationService navigationService;

        /// <summary>
        /// The summarycontent
        /// </summary>
        private string summarycontent;

        /// <summary>
        /// The disk space error message
        /// </summary>
        private string diskSpaceErrorMessage;

        /// <summary>
        /// Gets the installation settings.
        /// </summary>
        public IInstallationSettings InstallationSettings { get; set; }

        /// <summary>
        /// Gets or sets the databasesettings
        /// </summary>
        public IDatabaseSettings DatabaseSettings { get; set; }

        /// <summary>
        /// Gets or sets the summary content.
        /// </summary>
        public string SummaryContent
        {
            get { return this.summarycontent; }
            set
            {
                this.summarycontent = value;
                this.OnPropertyChanged("SummaryContent");
            }
        }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        public Prism.Events.IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Gets or sets the path at which the application is to be installed.
        /// </summary>
        public string InstallationFilePath
        {
            // The getter reads the shared installation settings, not the local field. A path set
            // by another page therefore shows here too.
            get
            { return this.InstallationSettings.EasyDirectInstallationPath; }

            set
            {
                this.installationfilepath = value;
                this.InstallationSettings.EasyDirectInstallationPath = value;
                this.OnPropertyChanged("InstallationFilePath");
            }
        }

        /// <summary>
        /// Gets the Change command.
        /// </summary>
        public ICommand DoChange { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The wizard process controller.</param>
        /// <param name="installationsettings">The installation settings.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="databaseSettings">The databasesettings</param>
        public SummaryViewModel(INavigationService navigationService, IInstallationSettings installationsettings, Prism.Events.IEventAggregator eventAggregator, IDatabaseSettings databaseSettings)
        {
            this.navigationService = navigationService;
            this.InstallationSettings = installationsettings;
            this.DatabaseSettings = databaseSettings;
            this.EventAggregator = eventAggregator;
            this.DoChange = new DelegateCommand(this.OnChangeClick);

            // To avoid multiple event registration.
            ((SummaryState)this.navigationService.CurrentState).OnCancelWizard -= this.OnCancelWizard;
            ((SummaryState)this.navigationService.CurrentState).OnNextClicked -= this.OnNextClicked;
            ((SummaryState)this.navigationService.CurrentState).OnViewActivated -= this.ActivationCompleted;

            // Event registration.
            ((SummaryState)this.navigationService.CurrentState).OnCancelWizard += this.OnCancelWizard;

            ((SummaryState)this.navigationService.CurrentState).OnNextClicked += this.OnNextClicked;

            ((SummaryState)this.navigationService.CurrentState).OnViewActivated += this.ActivationCompleted;

            // This handler runs on a background thread, not the UI thread. It rebuilds the summary
            // once the database check has finished.
            this.EventAggregator.GetEvent<Infrastructure.DBOperationCompletedEvent>().Subscribe(
                  e =>
                  {
                      //delegate UpdateView for update the view content

                      this.UpdateView();
                  }, Prism.Events.ThreadOption.BackgroundThread);

            // This is the default operation shown before the background check.
            // LoadDatabaseOperation may replace it, but only in Upgrade mode. In Repair mode the
            // choice made on the maintenance page stays.
            if (this.InstallationSettings.InstallationMode != InstallationMode.Repair)
            {
                this.DatabaseSettings.DatabaseOperation = DBOperation.Install;
            }

            // dboperationloaded is still false here, so the page first shows the waiting text. The
            // feature list only appears once the database check completes.
            this.FillView();                     
        }

        /// <summary>
        /// This method fills the summary content.
        /// </summary>
        public void FillView()
        {
           
            // The flag is set only in the worker's completion handler. Until then the
            // operation-dependent lines would be based on the default operation.
            if (this.dboperationloaded)
            {
                this.SummaryContent = this.CreateFeatureDescription();               
            }
            else
            {
                this.SummaryContent = Resources.Resource0023;               
            }
        }

        /// <summary>
        /// Called when [cancel wizard].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnCancelWizard(object sender, EventArgs e)
        {
            if (EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0021, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                this.EventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when [next clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnNextClicked(object sender, EventArgs e)
        {
            // On failure CheckForDiskSpace clears ShowNextState itself; this sets it on success.
            // SummaryState.NextStep reads the flag right after this handler returns.
            if (this.CheckForDiskSpace())
            {
                ((SummaryState)this.navigationService.CurrentState).ShowNextState = true;
            }
        }

        /// <summary>
        /// Called when [activation completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ActivationCompleted(object sender, EventArgs e)
        {
            // Every activation of the summary page starts a new database check. Going back and
            // forward repeats it.
            this.StartDatabaseOperationThread();
        }

        /// <summary>
        /// Called when [change click].
        /// </summary>
        private void OnChangeClick()
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.ShowNewFolderButton = true;
            folderDialog.Description = Resources.Resource0022; // please select the installation folder
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The product name is appended to the chosen folder. For example, "D:\Apps"
                // becomes "D:\Apps\" followed by the product name.
                string path = Path.Combine(folderDialog.SelectedPath, this.InstallationSettings.ProductName);

                //check if the installation path has invlaid chars.
                string errorMessage = string.Empty;
                bool isValidPath = FileSystem.IsValidPath(path, ref errorMessage);

                if (!isValidPath)
                {
                    // Some validator failures come without a message, so a generic invalid-path
                    // text is used instead.
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = Resources.Resource0064; // invalid installation path
                    }

                    EasyDirectMessageBox.Show(Application.Current.MainWindow, errorMessage, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    // The dialog reopens after an invalid choice. This repeats until the user
                    // picks a valid folder or cancels the dialog.
                    this.OnChangeClick();
                }
                else
                {
                    this.InstallationFilePath = path;
                    // The result is ignored here; the call only warns the user early. The same
                    // check runs again when Next is pressed.
                    this.CheckForDiskSpace();
                }
            }
        }

        /// <summary>
        /// Checks for disk space.
        /// </summary>
        /// <returns></returns>
        private bool CheckForDiskSpace()
        {
            if (!this.IsSufficientDiskSpaceAvailable())
            {
                // No is the default button. Yes lets the user go on despite too little space, and
                // the method then returns true.
                if (EasyDirectMessageBox.Show(Application.Current.MainWindow, this.diskSpaceErrorMessage, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    ((SummaryState)this.navigationService.CurrentState).ShowNextState = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Delegate function for updtae the View.
        /// </summary>
        private delegate void DelegateFillView();

        /// <summary>
        /// Updates the Summary view
        /// </summary>
        private void UpdateView()
        {
            this.FillView();
        }

        /// <summary>
        /// Creates the feature description.
        /// </summary>
        /// <returns></returns>
        private string CreateFeatureDescription()
        {

            StringBuilder userInfo = new StringBuilder();
            userInfo.AppendLine(String.Format("{0} {1}", Resources.Resource0009, Resources.Resource0001)); // following components will be upgraded.            
            userInfo.AppendLine(Resources.Resource0024); // following components will be installed            

            // A new SQL Server install always lists the database files. An existing server lists
            // an upgrade or a reuse line, and then mode-specific database lines.
            if (this.InstallationSettings.ShouldInstallSqlServer())
            {
                userInfo.AppendLine(String.Format("\t - {0} '{1}'", Resources.Resource0025, this.DatabaseSettings.DatabaseServerInstanceName)); // Sql Server 
                userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0026)); // Database files 
            }
            else
            {
                if (this.InstallationSettings.ShouldUpgradeSqlServer())
                {
                    userInfo.AppendLine(String.Format("\t - {0} '{1}'", Resources.Resource0071, this.DatabaseSettings.DatabaseServerInstanceName)); // Sql Server 
                }
                else
                {
                    userInfo.AppendLine(String.Format("\t - {0} '{1}'", Resources.Resource0027, this.DatabaseSettings.DatabaseServerInstanceName)); // Sql Server 
                }


                // Only Upgrade and Repair add a database line. In any other mode the server line
                // stands alone.
                if (this.InstallationSettings.InstallationMode == InstallationMode.Upgrade)
                {
                    if (this.DatabaseSettings.DatabaseOperation == DBOperation.Install)
                    {
                        userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0026)); // Database files
                    }

                    if (this.DatabaseSettings.DatabaseOperation == DBOperation.Update)
                    {
                        userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0063)); // Database files update
                    }
                }

                if (this.InstallationSettings.InstallationMode == InstallationMode.Repair)
                {
                    if (this.DatabaseSettings.DatabaseOperation == DBOperation.Remove)
                    {
                        userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0029)); // Database files delete
                    }

                    if (this.DatabaseSettings.DatabaseOperation == DBOperation.None)
                    {
                        userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0028)); // Database files repaired
                    }
                }
            }

            userInfo.AppendLine(Resources.Resource0066); // Drivers
            // The driver line says whether the driver is installed or needs no operation.
            switch (this.InstallationSettings.DriverInstallationMode)
            {
                case InstallationMode.None:
                    userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0068)); // No operation required
                    break;
                case InstallationMode.Install:
                    userInfo.AppendLine(String.Format("\t - {0}", Resources.Resource0067)); // Install Drivers
                    break;
                default:
                    break;
            }
            
            return userInfo.ToString();
        }

        /// <summary>
        /// Starts the database operation thread.
        /// </summary>
        public void StartDatabaseOperationThread()
        {      
            using (var dbLoadWorker =
                new System.ComponentModel.BackgroundWorker())
            {
                // DoWork event handler 
                dbLoadWorker.DoWork +=
                    (sender, args) =>
                    {
                        this.LoadDatabaseOperation();

                    };

                // RunWorkerCompleted event handler 
                dbLoadWorker.RunWorkerCompleted +=
                    (sender, args) =>
                    {
                        // RunWorkerCompleted is raised on the thread that started the worker, here
                        // the UI thread, so touching the window is allowed.
                        Application.Current.MainWindow.IsHitTestVisible = true;
                        Mouse.OverrideCursor = null;
                        // The flag must be set before publishing, so that FillView, run by the
                        // event, shows the feature description instead of the waiting text.
                        this.dboperationloaded = true;
                        this.EventAggregator.GetEvent<Infrastructure.DBOperationCompletedEvent>().Publish(EventArgs.Empty);
                    };

              
                // The wait cursor and disabled input are restored only in the completion handler.
                // BackgroundWorker raises RunWorkerCompleted even when DoWork throws.
                Mouse.OverrideCursor = Cursors.Wait;
                Application.Current.MainWindow.IsHitTestVisible = false;
                dbLoadWorker.RunWorkerAsync();
                
            }
        }

        /// <summary>
        /// Check for the database operation.
        /// </summary>
        public void LoadDatabaseOperation()
        {
            DatabaseController dbController = new DatabaseController();
            // Only Upgrade mode changes the operation. In Repair mode the choice made on the
            // maintenance page stays.
            if (dbController.IsDatabaseAvailable())
            {
                if (this.InstallationSettings.InstallationMode == InstallationMode.Upgrade)
                {
                    this.DatabaseSettings.DatabaseOperation = DBOperation.Update;
                }
            }
            else
            {
                if (this.InstallationSettings.InstallationMode == InstallationMode.Upgrade)
                {
                    this.DatabaseSettings.DatabaseOperation = DBOperation.Install;
                }
            }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// The Dependency Proprty changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Determines whether [is sufficient disk space available].
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("NDepend", "ND1502:ThereShouldNotBeTooManyLinesOfCodeInAMethod", Justification = "Checks for disk space. So, the code has to be as it is.")]
        private bool IsSufficientDiskSpaceAvailable()
        {
            // For example, "D:\Apps\X" gives the root "D:\". A relative path gives an empty root,
            // and the check is skipped with success.
            string destinationDrive = Path.GetPathRoot(this.InstallationSettings.EasyDirectInstallationPath);
            if (string.IsNullOrEmpty(destinationDrive))
            {
                return true; // can't disturb the user on this step.
            }

            DiskSpaceData data;
            data.RequiredSpace = data.AvailableFreeSpace = 0;

            // The root string is tested for the letter C. "C:\" takes this branch, "D:\" does not.
            if (destinationDrive.Contains("C"))
            {
                //user wants application in 'C' drive, so check if we have sufficient disk space for EDpH and DB operation
                data = this.CalculateAvailableAndRequiredDiskCostInEDpHDestinationDrive(destinationDrive);
                // When installing on C, the application cost plus the SQL Server and database cost
                // must fit on C together. Free space must be strictly greater, so an exact match
                // fails.
                data.RequiredSpace += FileCostCalculator.GetFileCostForSQLServerAndDatabase(this.InstallationSettings, this.DatabaseSettings.DatabaseOperation);

                if (data.AvailableFreeSpace > data.RequiredSpace)
                {
                    return true; // 'C' drive is the destination ans staisfies required space.
                }

                this.diskSpaceErrorMessage = Resources.Resource0030; // 'C' drive doesn't satisfy required space.

                return false;
            }

            // user do not wants to install in 'C' drive.
            // see if 'C' drive is capable of handling DB operation
            data.AvailableFreeSpace = FileCostCalculator.GetAvailableDiskSpace(@"C:\");
            // Otherwise the SQL Server and database cost is checked against C first and the
            // application cost against the destination. C is checked first, so its message wins
            // when both drives are short.
            data.RequiredSpace = FileCostCalculator.GetFileCostForSQLServerAndDatabase(this.InstallationSettings, this.DatabaseSettings.DatabaseOperation);

            if (data.AvailableFreeSpace > data.RequiredSpace)
            {
                data.RequiredSpace = data.AvailableFreeSpace = 0; //just re-using it again, to avoid more variables.

                data = this.CalculateAvailableAndRequiredDiskCostInEDpHDestinationDrive(destinationDrive);

                if (data.AvailableFreeSpace > data.RequiredSpace)
                {
                    return true; //destination drive has sufficient space, return true
                }

                this.diskSpaceErrorMessage = Resources.Resource0030; // destination drive doesn't staisfies required space.            
            }
            else
            {
                // Resource0030 means the destination drive lacks space, Resource0031 means the C
                // drive lacks space for the database part.
                this.diskSpaceErrorMessage = Resources.Resource0031; // 'C' drive doesn't satisfy required space.            
            }

            return false;
        }

        /// <summary>
        /// Calculates the available disk space in the Destination drive and the cost for EDpH installation
        /// </summary>
        /// <returns></returns>
        private DiskSpaceData CalculateAvailableAndRequiredDiskCostInEDpHDestinationDrive(string destinationDrive)
        {
            DiskSpaceData data;
            data.AvailableFreeSpace = FileCostCalculator.GetAvailableDiskSpace(destinationDrive);
            data.RequiredSpace = FileCostCalculator.GetRequiredDiskSpaceForEDpHComponents(this.InstallationSettings);
            return data;
        }

        /// <summary>
        /// a utility structure to calculate diskSpace and RequiredSpace for installation
        /// </summary>
        private struct DiskSpaceData
        {
            public long AvailableFreeSpace;
            public long RequiredSpace;
        }

        /// <summary>
        /// a flag to decide the database operation completion
        /// </summary>
        private bool dboperationloaded;
    }
}
