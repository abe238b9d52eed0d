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
                // Reading the status makes a missing service throw here.
                var status = service.Status;
                return service;
            }
        }
    }
}
