using EasyDirectpH_Common.Enum;
using EasyDirectpH_Panel.Data;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Modules.States;
using EasyDirectpH_Panel.Properties;
using EasyDirectpH_Panel.Services;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace EasyDirectpH_Panel.Modules.ViewModels
{
    /// <summary>
    /// Derives from LocalizeService and implements its own PropertyChanged for the upgrade page
    /// bindings.
    /// </summary>
    public class UpgradeViewModel : LocalizeService, INotifyPropertyChanged
    {
        string upgradetext;
        bool iswarningshown;
        /// <summary>
        /// Start empty, so the warning image and text stay blank unless the driver upgrade mode
        /// sets them.
        /// </summary>
        string imagepath = string.Empty;
        string drivertext = string.Empty;
        /// <summary>
        /// Gets the <see cref="INavigationService"/>
        /// </summary>
        public INavigationService NavigationService
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the <see cref="IEventAggregator"/>
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the <see cref="IInstallationSettings"/>
        /// </summary>
        IInstallationSettings InstallationSettings
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the upgradetext
        /// </summary>
        public string UpgradeText
        {
            get
            {
                return upgradetext;
            }
            set
            {
                upgradetext = value;
                OnPropertyChanged("UpgradeText");
            }
        }
        /// <summary>
        /// Gets or sets the image path
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagepath;
            }
            set
            {
                imagepath = value;
                OnPropertyChanged("ImagePath");
            }
        }

        public bool IsWarningShown
        {
            get
            {
                return iswarningshown;
            }
            set
            {
                iswarningshown = value;
                OnPropertyChanged("IsWarningShown");
            }
        }

        public string DriverWarningText
        {
            get
            {
                return drivertext;
            }
            set
            {
                drivertext = value;
                OnPropertyChanged("DriverWarningText");
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="UpgradeViewModel"/>
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="installationSettings"></param>
        public UpgradeViewModel(INavigationService navigationService, IEventAggregator eventAggregator, IInstallationSettings installationSettings)
        {
            // The constructor casts CurrentState to UpgradeState, so this view model must only be
            // created while the navigation service is in the upgrade state, or the cast throws.
            NavigationService = navigationService;
            EventAggregator = eventAggregator;
            InstallationSettings = installationSettings;
            ((UpgradeState)NavigationService.CurrentState).OnCancelWizard += OnCancelWizard;
            ((UpgradeState)NavigationService.CurrentState).OnNextClick += OnNextClick;
            // The format string takes the previous version as {0} and the product version as {1}.
            UpgradeText = string.Format(Resources.Resource0062, InstallationSettings.PreviousVersion, InstallationSettings.ProductVersion);
            // Only an upgrade that installs the driver shows the warning panel; otherwise
            // IsWarningShown stays false and the panel is collapsed.
            if (InstallationSettings.DriverInstallationMode.Equals(InstallationMode.Install))
            {
                IsWarningShown = true;
                // A relative path to the exclamation image, resolved by the Image binding in the
                // view.
                ImagePath = "..\\..\\Resources\\Images\\Symbol-Exclamation.png";
                DriverWarningText = Resources.Resource0074;
            }
        }
        /// <summary>
        /// Performs some actions when the Next button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNextClick(object sender, EventArgs e)
        {
            // Any running process with the configured application name blocks the upgrade. The
            // IsApplicationRunning flag is set on the state so the navigation logic can keep the
            // page from advancing.
            if (Process.GetProcessesByName(Settings.Default.ApplicationProcessName).Length > 0)
            {
                EasyDirectMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resource0072, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                ((UpgradeState)NavigationService.CurrentState).IsApplicationRunning = true;
                // Returning here leaves IsApplicationRunning true; only a check that finds no
                // process resets it to false.
                return;
            }
            ((UpgradeState)NavigationService.CurrentState).IsApplicationRunning = false;
        }
        /// <summary>
        /// Shows the messagebox to confirm cancels operation if Yes is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelWizard(object sender, EventArgs e)
        {
            // No is the default button, so dismissing with Enter keeps the wizard open;
            // CancelEvent is only published on an explicit Yes.
            if (EasyDirectMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resource0021, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                EventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Occurs when a propety is changed or initialized
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a propety is changed or initialized
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            // No event is raised while nothing is subscribed, such as before the view binds.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
