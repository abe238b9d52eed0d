/*
 * Loads the pH license state once when constructed and then tracks later changes for its owner.
 * The constructor runs the registration check on a separate STA thread and joins it, so the
 * licensing manager and the license details are both set before the constructor returns. After
 * that, state-change events from the manager replace the stored details and are passed on as
 * LicenseExpired or LicenseRegistered. IsLicenseNotValid reads whichever details are current, and
 * disposing the helper disposes the manager.
 */
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;
using EasyDirect.UI.PHLicensing;
using System;
using System.Threading;

namespace EasyDirect.Framework.PH.Helpers
{
    internal class LicenseDetailsHelper : IDisposable
    {
        private IPhLicensingManager licensingManager;
        private LicenseDetails licenseDetails;

        public event EventHandler<EventArgs> LicenseExpired;
        public event EventHandler<EventArgs> LicenseRegistered;

        /// <summary>
        /// True for expired, clock turned back, tampered and invalid; any other state, including
        /// Registered, counts as valid.
        /// </summary>
        internal bool IsLicenseNotValid
        {
            get
            {
                return this.licenseDetails.CurrentLicenseState == LicenseState.Expired
                    || this.licenseDetails.CurrentLicenseState == LicenseState.ClockReversed
                    || this.licenseDetails.CurrentLicenseState == LicenseState.Tampered
                    || this.licenseDetails.CurrentLicenseState == LicenseState.Invalid;
            }
        }

        public LicenseDetailsHelper()
        {
            CheckLicenseRegistration();
        }


        private void CheckLicenseRegistration()
        {
            Thread CheckRegThread = new Thread(new ThreadStart(CheckRegistration));
            CheckRegThread.SetApartmentState(ApartmentState.STA);
            CheckRegThread.Start();
            // Join blocks the calling thread until the check finishes; without it,
            // IsLicenseNotValid could read licenseDetails before it is assigned.
            CheckRegThread.Join();
        }


        private void CheckRegistration()
        {
            this.licensingManager = new PhLicensingManager();
            this.licensingManager.LicenseStateChangedEvent += OnLicenseStateChangedEvent;
            // The handler is attached before validation runs, but the value returned here is
            // assigned afterwards, so it overwrites any details the handler stored in the
            // meantime.
            this.licenseDetails = this.licensingManager.ValidateLicenseState(CallingClientIdentity.Service);
        }

        /// <summary>
        /// States other than Expired and Registered still replace the stored details but raise no
        /// event. The manager's sender is passed on, not this helper.
        /// </summary>
        private void OnLicenseStateChangedEvent(object sender, LicensingEvtArgs e)
        {
            this.licenseDetails = e.CurrentLicenseDetails;
            if (this.licenseDetails.CurrentLicenseState == LicenseState.Expired)
            {
                this.LicenseExpired?.Invoke(sender, EventArgs.Empty);
            }

            if (this.licenseDetails.CurrentLicenseState == LicenseState.Registered)
            {
                this.LicenseRegistered?.Invoke(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the disposing path does any work; when disposing is false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)this.licensingManager)?.Dispose();
            }
        }


        public void Dispose()
        {
            // Cleanup
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
