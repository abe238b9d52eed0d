/*
 * Contract for configuration work: setting defaults from a Windows Installer session, loading an
 * installed configuration from a path, checking the firewall service and holding a cancel request
 * flag.
 */
using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public interface IEasyDirectConfigurationHelper
    {
        bool RequestInstallationCancel
        {
            get; set;
        }

        bool CheckFirewallServiceActive();

        void Dispose();

        void InitializeDefaultValues(Session session);

        bool LoadInstalledEasyDirectConfigurations(string fullPath);
    }
}
