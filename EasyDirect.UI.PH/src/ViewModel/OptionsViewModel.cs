/*
 * Backs the options dialog for display language, notifications and update checks. The constructor
 * fills the language list once from LocalizationService. WindowLoadedCommand then copies the
 * current culture and saved options into the properties, so the dialog shows stored values only
 * after that command runs. OkCommand writes them back: it applies the culture, stores it and both
 * flags in the user configuration singleton, saves the configuration and sets DialogResult to
 * true. Cleanup deactivates the model and empties the language list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using EasyDirect.UI.Common;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.CyreNia.Localization.Helper;

namespace EasyDirect.UI.PH.ViewModel
{
    public class OptionsViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel, INotifyPropertyChanged
    {
        #region Fields

        private readonly ObservableCollection<LocalizedEnumItemMember> availableLanugages;
        private CultureInfo selectedCulture;
        private bool canShowNotifications;
        private bool canCheckForUpdates;

        private bool? dialogResult;
        #endregion

        #region Member

        public OptionsViewModel()
        {
            this.availableLanugages = new ObservableCollection<LocalizedEnumItemMember>();
            
            // The list is a snapshot taken at construction; cultures that become available later
            // are not added.
            foreach (LocalizedEnumItemMember lang in LocalizationService.GetLocalizedAvailableCultures())
            {
                this.availableLanugages.Add(lang);
            }

            this.WindowLoadedCommand = new RelayCommand(WindowLoadedCommandExecute);
            this.OkCommand = new RelayCommand(ExecuteWizardOk);
        }
        #endregion

        #region Properties

        public ObservableCollection<LocalizedEnumItemMember> AvailableLanugages
        {
            get
            {
                return this.availableLanugages;
            }
        }

        public CultureInfo SelectedCulture
        {
            get
            {
                return this.selectedCulture;
            }
            set
            {
                this.selectedCulture = value;
                this.OnPropertyChanged("SelectedCulture");
            }
        }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand WindowLoadedCommand { get; private set; }

        /// <summary>
        /// Gets or sets the dialog result.
        /// </summary>
        public Boolean? DialogResult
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

        public bool CanShowNotifications
        {
            get
            {
                return canShowNotifications;
            }
            set
            {
                canShowNotifications = value;
                OnPropertyChanged("CanShowNotifications");
            }
        }


        public bool CanCheckForUpdates
        {
            get
            {
                return canCheckForUpdates;
            }
            set
            {
                canCheckForUpdates = value;
                OnPropertyChanged("CanCheckForUpdates");
            }
        }


        /// <summary>
        /// A change of busy state makes bound controls re-query whether OkCommand can run.
        /// </summary>
        protected override void OnBusyStateChanged()
        {
            this.OkCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Methods

        private void WindowLoadedCommandExecute()
        {
            // Loading here rather than in the constructor reads the values current when the window
            // opens, not when the model was built.
            this.SelectedCulture = LocalizationService.CurrentCulture;
            CanShowNotifications = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.ShowNotifications;
            CanCheckForUpdates = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates;
        }

        private void ExecuteWizardOk()
        {
            // The culture is applied first, and the stored language is the string form of the
            // culture LocalizationService then reports, for example "de-DE".
            LocalizationService.CurrentCulture = this.SelectedCulture;
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage =
                LocalizationService.CurrentCulture.ToString();
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.ShowNotifications = CanShowNotifications;
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates = CanCheckForUpdates;
            // Saving after all three values are set writes them to the configuration together.
            EasyDirectpHUsersConfiguration.SerializeConfig();
            // Only the OK path sets a result, which closes the dialog as accepted.
            this.DialogResult = true;
        }

        public void Cleanup()
        {
            this.OnDeactivated();
            // Emptying the list releases its items when the dialog goes away; the model should not
            // be used again afterwards.
            this.availableLanugages.Clear();
        }
        #endregion
    }
}
