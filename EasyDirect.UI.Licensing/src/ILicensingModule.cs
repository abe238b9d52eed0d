using System;

namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// Specifies on who is calling the module.
    /// </summary>
    public enum CallingClientIdentity
    {
        /// <summary>
        /// The client identity is application
        /// </summary>
        Application,

        /// <summary>
        /// The client identity is service
        /// </summary>
        Service,

        /// <summary>
        /// The client identity is tray
        /// </summary>
        Tray,

        /// <summary>
        /// The client identity is installer
        /// </summary>
        Installer
    }

    /// <summary>
    /// ILicensingModule interface provides the contract and various operations
    /// related to Licensing
    /// </summary>
    public interface ILicensingModule : IDisposable
    {
        /// <summary>
        /// Gets or sets the caller.
        /// </summary>
        /// <value>The caller.</value>
        CallingClientIdentity Caller { get; set; }

        /// <summary>
        /// ValidateRegistration
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="password"></param>
        /// <param name="registryName"></param>
        /// <returns></returns>
        LicenseDetails ValidateRegistration(string realFileName, string tempFileName, string password, string registryName);
                    
        /// <summary>
        /// Register Application
        /// </summary>
        void RegisterApplication();

        /// <summary>
        /// Generic Event Handler for event
        /// </summary>
        event EventHandler<EventArguments.LicensingEvtArgs> LicenseStateChangedEvent;
    }
}
