using System.Runtime.InteropServices;

using NetFwTypeLib;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// ------------------------------------------------------------
    /// <summary>
    /// Port and program exceptions through the Windows XP firewall API (INetFwMgr). That firewall
    /// filters incoming traffic only, so outgoing exceptions need no entry.
    /// </summary>
    /// ------------------------------------------------------------
    public class WindowsFirewall : WindowsFirewallBase
    {
        private INetFwMgr firewallManager;

        /// <summary>
        /// Opens the firewall manager.
        /// </summary>
        /// <param name="elevated">true to open it with administrator rights</param>
        public WindowsFirewall(bool elevated) : base(elevated)
        {
            this.firewallManager = Call(() => CreateComObjectFromCOClass<NetFwMgrClass>());
        }

        /// <summary>
        /// Releases the firewall manager.
        /// </summary>
        public override void ReleaseFirewallExplicitly()
        {
            if (this.firewallManager != null && Marshal.IsComObject(this.firewallManager))
            {
                ReleaseComObject(this.firewallManager);
            }
            this.firewallManager = null;
        }

        /// <summary>
        /// Adds an incoming port exception.
        /// </summary>
        public override void AddPortException(bool enabled, string name, int port, IPProtocol protocol)
        {
            AddPortException(enabled, name, port, protocol, FirewallPortExceptionDirection.Incoming);
        }

        /// <summary>
        /// Adds a port exception; only incoming traffic is filtered by this firewall.
        /// </summary>
        public override void AddPortException(bool connAuthenticate, string fwPortExcept, int fwPortNumber, IPProtocol fwProtocol,
                                              FirewallPortExceptionDirection fwPortExceptDir)
        {
            if (fwPortExceptDir != FirewallPortExceptionDirection.Incoming && fwPortExceptDir != FirewallPortExceptionDirection.Both)
            {
                return;
            }
            Call(() =>
            {
                INetFwOpenPort openPort = CreateComObjectFromCOClass<NetFwOpenPortClass>();
                openPort.Name = fwPortExcept;
                openPort.Port = fwPortNumber;
                openPort.Protocol = (NET_FW_IP_PROTOCOL_)fwProtocol;
                openPort.Enabled = connAuthenticate;
                this.firewallManager.LocalPolicy.CurrentProfile.GloballyOpenPorts.Add(openPort);
                return openPort;
            });
        }

        /// <summary>
        /// Removes the port exception of that port and protocol.
        /// </summary>
        public override void RemovePortException(string name, int port, IPProtocol protocol, FirewallPortExceptionDirection direction)
        {
            Call(() =>
            {
                this.firewallManager.LocalPolicy.CurrentProfile.GloballyOpenPorts.Remove(port, (NET_FW_IP_PROTOCOL_)protocol);
                return port;
            });
        }

        /// <summary>
        /// Allows a program to accept incoming connections in the given profile.
        /// </summary>
        /// <param name="enabled">whether the exception is active</param>
        /// <param name="name">name of the exception</param>
        /// <param name="imagePath">full path of the program</param>
        /// <param name="profile">the firewall profile</param>
        public void AddProgramException(bool enabled, string name, string imagePath, FirewallProfileXP profile)
        {
            Call(() =>
            {
                INetFwAuthorizedApplication application = CreateComObjectFromCOClass<NetFwAuthorizedApplicationClass>();
                application.Name = name;
                application.ProcessImageFileName = imagePath;
                application.Enabled = enabled;
                INetFwPolicy policy = this.firewallManager.LocalPolicy;
                switch (profile)
                {
                    case FirewallProfileXP.Domain:
                        policy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN).AuthorizedApplications.Add(application);
                        break;
                    case FirewallProfileXP.Standard:
                        policy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD).AuthorizedApplications.Add(application);
                        break;
                    case FirewallProfileXP.All:
                        policy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN).AuthorizedApplications.Add(application);
                        policy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD).AuthorizedApplications.Add(application);
                        break;
                    default:
                        policy.CurrentProfile.AuthorizedApplications.Add(application);
                        break;
                }
                return application;
            });
        }
    }
}
