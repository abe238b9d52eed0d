using System;

namespace EasyDirect.UI.Licensing.EventArguments
{
    /// <summary>  
    /// Event arguments for license state changes.
    /// </summary>  
    public class LicensingEvtArgs : EventArgs
    {
         /// <summary>
        /// Gets or sets the current license details.
        /// </summary>
        /// <value>The current license details.</value>
        public LicenseDetails CurrentLicenseDetails { get; set; }

        public LicensingEvtArgs(LicenseDetails licenseStateValues)
        {
            CurrentLicenseDetails = licenseStateValues;
        }
    }
}
