/*
 * Wraps the static Windows Installer calls for installing, changing and repairing a product, so
 * callers can work through IInstallerHelper instead of the static Installer class.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using Microsoft.Deployment.WindowsInstaller;

    /// <summary>
    /// Installs, changes and repairs products through Windows Installer.
    /// </summary>
    public class InstallerHelper : IInstallerHelper
    {
        public void ConfigureProduct(string productCode, int installLevel, InstallState installState, string commandLine)
        {
            // Each method passes its arguments to the Installer method of the same name,
            // unchanged.
            Installer.ConfigureProduct(productCode, installLevel, installState, commandLine);
        }

        public void InstallProduct(string packagePath, string commandLine)
        {
            Installer.InstallProduct(packagePath, commandLine);
        }

        public void ReinstallProduct(string productCode, ReinstallModes reinstallModes)
        {
            Installer.ReinstallProduct(productCode, reinstallModes);
        }
    }
}
