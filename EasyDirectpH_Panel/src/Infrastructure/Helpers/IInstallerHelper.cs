/*
 * Contract wrapping Windows Installer actions: configuring a product by its code, installing from
 * a package path, and reinstalling with the given modes.
 */
using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public interface IInstallerHelper
    {
        void ConfigureProduct(string productCode, int installLevel, InstallState installState, string commandLine);
        void InstallProduct(string packagePath, string commandLine);
        void ReinstallProduct(string productCode, ReinstallModes reinstallModes);
    }
}
