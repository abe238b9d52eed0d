using System;
using System.IO;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;

namespace EasyDirect.UI.PHLicensing
{
    /// <summary>
    /// Validates the EasyDirect pH licence file through the Protection PLUS licensing module. The
    /// installer copies the licence file EDPh.lf to the public folder "Synerex Alnolor\EasyDirect
    /// pH" and writes the installation date (InstallInfo) under the product's registry key, from
    /// which the module computes the evaluation period.
    /// </summary>
    public class PhLicensingManager : IPhLicensingManager
    {
        private const string LicenseFolder = "Synerex Alnolor\\EasyDirect pH";

        private const string LicenseFileName = "EDPh.lf";

        private const string LicenseAliasFileName = "EDPh.lfa";

        private const string RegistryEntry = "SOFTWARE\\Synerex Alnolor\\EasyDirect pH";

        /// <summary>
        /// The licence file's password is not part of the sources; without it no licence file
        /// opens.
        /// </summary>
        private const string LicenseFilePassword = "";

        private readonly ILicensingModule licensingModule;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhLicensingManager"/> class.
        /// </summary>
        public PhLicensingManager()
        {
            this.licensingModule = new ProtectionPlusLicensingModule();
            this.licensingModule.LicenseStateChangedEvent += this.OnModuleLicenseStateChanged;
        }

        /// <summary>
        /// Raised when the licensing module reports a new licence state.
        /// </summary>
        public event EventHandler<LicensingEvtArgs> LicenseStateChangedEvent;

        /// <summary>
        /// Gets the licensing module that validates and registers the licence.
        /// </summary>
        public ILicensingModule LicenseModuleInstance
        {
            get { return this.licensingModule; }
        }

        /// <summary>
        /// Validates the licence file for the given caller.
        /// </summary>
        /// <param name="caller">Who is calling.</param>
        /// <returns>The licence details with the current licence state.</returns>
        public LicenseDetails ValidateLicenseState(CallingClientIdentity caller)
        {
            // The installer copies the licence file to %Public%\Synerex Alnolor\EasyDirect pH.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("Public") ?? string.Empty, LicenseFolder);
            this.licensingModule.Caller = caller;
            LicenseDetails licenseDetails = this.licensingModule.ValidateRegistration(
                Path.Combine(folder, LicenseFileName),
                Path.Combine(folder, LicenseAliasFileName),
                LicenseFilePassword,
                RegistryEntry);
            Logger.LogInfo("License state for " + caller + ": " + licenseDetails.CurrentLicenseState);
            return licenseDetails;
        }

        /// <summary>
        /// Releases the licensing module.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.licensingModule.LicenseStateChangedEvent -= this.OnModuleLicenseStateChanged;
                this.licensingModule.Dispose();
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }

        private void OnModuleLicenseStateChanged(object sender, LicensingEvtArgs args)
        {
            this.LicenseStateChangedEvent?.Invoke(this, args);
        }
    }
}
