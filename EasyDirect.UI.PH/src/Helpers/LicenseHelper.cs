/*
 * Validates the application license at construction and, when the state is not Registered, shows a
 * license dialog whose register action opens a registration dialog. It also listens for license
 * state changes from the licensing manager; on an Invalid state it shows a message on the UI
 * thread, waits ten seconds and then queues application shutdown. Disposing releases the licensing
 * manager.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;
using EasyDirect.UI.PH.View.License;
using EasyDirect.UI.PH.ViewModel.License;
using EasyDirect.UI.PHLicensing;
using EasyDirect.UI.CyreNia.Localization;
using System;
using System.Threading;
using System.Windows;

namespace EasyDirect.UI.PH.Helpers
{
    public class LicenseHelper : IDisposable
    {
        private readonly IDialogService dialogService;

        private readonly LicenseDetails licenseDetails;

        private readonly LicenseViewModel licenseViewModel;

        private readonly IPhLicensingManager licenseManagerInstance;

        // Flag: Has Dispose already been called?
        private bool disposed = false;

        /// <summary>
        /// The state-change handler is attached before ValidateLicenseState runs, so a change
        /// raised synchronously during validation is handled too; licenseDetails stays the object
        /// returned by that single validation.
        /// </summary>
        public LicenseHelper()
        {
            dialogService = new DialogService.DialogService();
            licenseManagerInstance = new PhLicensingManager();
            licenseManagerInstance.LicenseStateChangedEvent += OnLicenseStateChangedEvent;
            licenseDetails = licenseManagerInstance.ValidateLicenseState(CallingClientIdentity.Application);
            licenseViewModel = new LicenseViewModel(licenseDetails);
            licenseViewModel.RegisterEvent += OnRegisterEvent;
        }

        /// <summary>
        /// This method is used for checking a valid license is present and returns license information for the application.
        /// This method should be called after application has been sucessfully initialized.
        /// </summary>
        /// <returns>Return license information for the application.</returns>
        public LicenseDetails CheckLicense()
        {
            // Uses the details captured in the constructor; the dialog appears only for
            // non-Registered states, and the same details object is returned either way, so
            // updates made during the dialog are visible to the caller only if made on that
            // object.
            if (licenseDetails.CurrentLicenseState != LicenseState.Registered)
            {
                // Check if license information file not exists or license is invalid.
                // Show License agreement window to register machine.
                dialogService.ShowParentDialog<LicenseWindow>(licenseViewModel);
            }
            return licenseDetails;
        }

        private void OnRegisterEvent(object sender, EventArgs e)
        {
            // A new registration view model is built per request and shares the same
            // licenseDetails object with the license view model.
            ResgisterViewModel resgisterViewModel = new ResgisterViewModel(licenseManagerInstance.LicenseModuleInstance, dialogService, licenseDetails);
            dialogService.ShowParentDialog<RegisterWindow>(resgisterViewModel);
        }


        private void OnLicenseStateChangedEvent(object sender, LicensingEvtArgs args)
        {
            // Only the Invalid state leads to shutdown; every other state is ignored here.
            if (args.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Invalid)
            {
                IDispatcherHelper dispatcherHelper = Ioc.Default.GetService<IDispatcherHelper>();
                Logger.LogError("License exprired shutting down.");
                dispatcherHelper.CheckBeginInvokeOnUI(
                 () => EasyDirectMessageBox.Show(LocalizationService.Instance.Resources.Resource0261,
                 LocalizationService.Instance.Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None));
                // Blocks the thread that raised the event, so the message is on screen for about
                // ten seconds before shutdown is queued to the UI thread.
                Thread.Sleep(TimeSpan.FromSeconds(10));
                dispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Logger.LogError("License exprired shutting down.");
                    System.Windows.Application.Current.Shutdown();
                });
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls do nothing further; the manager is cast to
            // IDisposable, so its implementation must support that interface.
            if (!disposed)
            {
                if (disposing)
                {
                    if (licenseManagerInstance is not null)
                    {
                        ((IDisposable)licenseManagerInstance).Dispose();
                    }
                }
            }
            disposed = true;
        }
    }
}
