namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    
    using Infrastructure.Helpers;

    using EasyDirect.UI.Controls.EasyDirectMsgBox;
    using Data;
    using Services;
    using EasyDirectpH_Common.Database;
    using Infrastructure;
    using EasyDirectpH_Common.Enum;
    using Modules.States;


    /// <summary>
    /// The view model for MaintenanceView
    /// </summary>
    public class MaintenanceViewModel : LocalizeService, INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The wizard process controller.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="installationSettings">The installation settings.</param>
        /// <param name="externalProgramHelper">The external program helper</param>
        /// <param name="databasesettings">The database settings</param>
        public MaintenanceViewModel(INavigationService navigationService, Prism.Events.IEventAggregator eventAggregator, IInstallationSettings installationSettings, IExternalProgramHelper externalProgramHelper, IDatabaseSettings databasesettings)
        {
            // The constructor casts CurrentState to MaintenanceState, so this view model must be
            // created while the maintenance page is the current state. Any other state makes the
            // cast throw InvalidCastException.
            this.NavigationService = navigationService;
            this.EventAggregator = eventAggregator;
            this.InstallationSettings = installationSettings;
            this.DatabaseSettings = databasesettings;
            // Opening the maintenance page always switches the mode to Repair. The summary text
            // and the result page headers read this mode to pick repair wording.
            this.InstallationSettings.InstallationMode = InstallationMode.Repair;
            ((MaintenanceState)this.NavigationService.CurrentState).OnCancelWizard += this.OnCancelWizard;
            ((MaintenanceState)this.NavigationService.CurrentState).OnNextClick += this.OnNextClick;
        }

        /// <summary>
        /// A value indicating whether the database is to be deleted.
        /// </summary>
        private bool isdeletedatabase;

        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        public INavigationService NavigationService { get; private set; }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        public Prism.Events.IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Gets the installation settings.
        /// </summary>
        public IInstallationSettings InstallationSettings { get; private set; }

        /// <summary>
        /// Gets or sets the databasesettings
        /// </summary>
        public IDatabaseSettings DatabaseSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the database is to be deleted.
        /// </summary>
        /// <value><c>true</c> if the database is to be deleted; otherwise, <c>false</c>.</value>
        public bool IsDeleteDatabase
        {
            get { return this.isdeletedatabase; }
            set
            {
                this.isdeletedatabase = value;

                // The checkbox alone sets the database operation. Checked means delete and update
                // the classic database, unchecked means repair. Nothing else on this page resets
                // it, so the last toggle wins.
                if (value)
                {
                    this.DatabaseSettings.DatabaseOperation = DBOperation.Remove;
                }
                else
                {
                    this.DatabaseSettings.DatabaseOperation = DBOperation.None;
                }
                this.OnPropertyChanged("IsDeleteDatabase");
            }
        }

        /// <summary>
        /// Called when [next click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnNextClick(object sender, EventArgs e)
        {
            // check that the application isn't running
            Process[] uninstallerInstances = Process.GetProcessesByName(Properties.Settings.Default.ApplicationProcessName);

            // Any running process with the configured name blocks the step. MaintenanceState reads
            // IsApplicationRunning right after this handler returns and stays on the page while it
            // is true.
            if (uninstallerInstances.Length > 0)
            {
                EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0072, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                ((MaintenanceState)this.NavigationService.CurrentState).IsApplicationRunning = true;
            }
            else
            {
                ((MaintenanceState)this.NavigationService.CurrentState).IsApplicationRunning = false;
            }
        }

        /// <summary>
        /// Called when [cancel wizard].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnCancelWizard(object sender, EventArgs e)
        {
            // No is the default button, so Enter keeps the wizard open. Only an explicit Yes
            // publishes the cancel event.
            if (EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0021, Resources.Resource0001, MessageBoxButton.YesNo,MessageBoxImage.Exclamation,MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                this.EventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
            }
        }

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
            // The handler is checked for null because nothing may be bound yet.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
