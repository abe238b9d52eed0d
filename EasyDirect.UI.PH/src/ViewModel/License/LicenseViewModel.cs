/*
 * Drives a modal license dialog from a LicenseDetails object given at construction. When the
 * window's loaded command runs, a message is formatted from the license state and the remaining
 * days, and both buttons are told to check again whether they can run. Proceed is enabled only
 * when the product is not registered, and Register is enabled as well when the license has
 * expired. Either button sets DialogResult to true; Register then also raises RegisterEvent for
 * its subscribers.
 */
namespace EasyDirect.UI.PH.ViewModel.License
{
    using System;
    using System.Globalization;

    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.UI.Common.Commands;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.Licensing;


    public class LicenseViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        private bool? dialogResult;
        private LicenseState currentLicenseState;
        private string licenseMessage;

        /// <summary>
        /// Raised by the register command after DialogResult has been set to true; no other path in
        /// this class raises it.
        /// </summary>
        public event EventHandler RegisterEvent;

        public RelayCommand<object> WindowLoadedCommand { get; private set; }

        public RelayCommand ProceedCommand { get; private set; }

        public RelayCommand RegisterCommand { get; private set; }

        /// <summary>
        /// The commands are created in the constructor, so this must run after it. Raising
        /// CanExecuteChanged makes bound buttons query CanExecuteProceedCommand and
        /// CanExecuteRegisterCommand again.
        /// </summary>
        private void WindowLoadedCommandExecute(object state)
        {
            this.SetRegistrationMessage();

            this.ProceedCommand.RaiseCanExecuteChanged();
            this.RegisterCommand.RaiseCanExecuteChanged();
        }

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

        public string LicenseMessage
        {
            get
            {
                return this.licenseMessage;
            }

            set
            {
                this.licenseMessage = value;
                this.OnPropertyChanged("LicenseMessage");
            }
        }

        public LicenseDetails CurrentLicenseDetails { get; private set; }

        /// <summary>
        /// Copied from the details in the constructor. The message and both command predicates read
        /// CurrentLicenseDetails.CurrentLicenseState instead, so setting this property changes
        /// neither.
        /// </summary>
        public LicenseState CurrentLicenseState
        {
            get
            {
                return this.currentLicenseState;
            }

            set
            {
                this.currentLicenseState = value;
                this.OnPropertyChanged("CurrentLicenseState");
            }
        }

        public LicenseViewModel(LicenseDetails licensingDetails)
        {
            // Rejects a null argument through ContractChecks before any member reads
            // CurrentLicenseDetails.
            ContractChecks.Requires<EasyDirectException>(licensingDetails != null, "licensingDetails is null");

            this.CurrentLicenseDetails = licensingDetails;
            this.CurrentLicenseState = (licensingDetails).CurrentLicenseState;
            this.ProceedCommand = new RelayCommand(() => { this.DialogResult = true; }, this.CanExecuteProceedCommand);
            this.RegisterCommand = new RelayCommand(this.RegisterCommandExecute, this.CanExecuteRegisterCommand);

            this.WindowLoadedCommand = new RelayCommand<object>(this.WindowLoadedCommandExecute);
        }

        /// <summary>
        /// Each listed state picks its own resource format, filled with NumberOfDaysRemaining;
        /// Tampered and Invalid share one. Any other state leaves LicenseMessage as it was, which
        /// is null if nothing set it before.
        /// </summary>
        private void SetRegistrationMessage()
        {
            if (this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.NotRegistered)
            {
                this.LicenseMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    Resources.Resource0260,
                    this.CurrentLicenseDetails.NumberOfDaysRemaining);
            }
            else if (this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Expired)
            {
                this.LicenseMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    Resources.Resource0261,
                    this.CurrentLicenseDetails.NumberOfDaysRemaining);
            }
            else if (this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.ClockReversed)
            {
                this.LicenseMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    Resources.Resource0262,
                    this.CurrentLicenseDetails.NumberOfDaysRemaining);
            }
            else if (this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Tampered || this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Invalid)
            {
                this.LicenseMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    Resources.Resource0263,
                    this.CurrentLicenseDetails.NumberOfDaysRemaining);
            }
        }

        private void RegisterCommandExecute()
        {
            this.DialogResult = true;

            this.RegisterEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Example: Expired enables Register but not Proceed, NotRegistered enables both, and
        /// ClockReversed, Tampered or Invalid enable neither.
        /// </summary>
        private bool CanExecuteRegisterCommand()
        {
            return this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.NotRegistered || this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Expired;
        }

        private bool CanExecuteProceedCommand()
        {
            return this.CurrentLicenseDetails.CurrentLicenseState == LicenseState.NotRegistered;
        }

    }
}
