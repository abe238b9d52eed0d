using EasyDirect.UI.Licensing;
using EasyDirect.UI.PHLicensing;

namespace EasyDirectpH_Common.License
{
    /// <summary>
    /// Licence operations of the installer.
    /// </summary>
    public class LicenseController
    {
        /// <summary>
        /// Validates the licence of the installed product through the licensing manager.
        /// </summary>
        /// <returns>true only when the licence is registered</returns>
        public bool ValidateLicense()
        {
            using (var licensingManager = new PhLicensingManager())
            {
                LicenseDetails licenseDetails = licensingManager.ValidateLicenseState(CallingClientIdentity.Installer);
                return licenseDetails.CurrentLicenseState == LicenseState.Registered;
            }
        }
    }
}
