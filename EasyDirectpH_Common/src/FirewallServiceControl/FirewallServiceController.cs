using System;
using System.ServiceProcess;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// Gives the Windows Firewall service of this system.
    /// </summary>
    public static class FirewallServiceController
    {
        /// <summary>
        /// The firewall service: MpsSvc since Vista, SharedAccess on XP. Throws
        /// InvalidOperationException when the service does not exist.
        /// </summary>
        public static ServiceController FirewallService
        {
            get
            {
                var service = new ServiceController(Environment.OSVersion.Version.Major > 5 ? "MpsSvc" : "SharedAccess");
                try
                {
                    // Reading the status makes a missing service throw here.
                    var status = service.Status;
                }
                catch (NotImplementedException ex)
                {
                    // A system without a service control manager has no firewall service either.
                    throw new InvalidOperationException("The service control manager is not available.", ex);
                }
                return service;
            }
        }
    }
}
