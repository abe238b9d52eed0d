using System;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;

namespace EasyDirect.UI.PHLicensing
{
    /// <summary>
    /// The licensing of EasyDirect pH as the application, the tray, the service and the installer
    /// check it.
    /// </summary>
    public interface IPhLicensingManager : IDisposable
    {
        /// <summary>
        /// Raised when the licensing module reports a new licence state (expired, registered).
        /// </summary>
        event EventHandler<LicensingEvtArgs> LicenseStateChangedEvent;

        /// <summary>
        /// Gets the licensing module that validates and registers the licence.
        /// </summary>
        ILicensingModule LicenseModuleInstance { get; }

        /// <summary>
        /// Validates the licence of this installation for the given caller.
        /// </summary>
        /// <param name="caller">Who is calling.</param>
        /// <returns>The licence details with the current licence state.</returns>
        LicenseDetails ValidateLicenseState(CallingClientIdentity caller);
    }
}
