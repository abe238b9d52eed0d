namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using Microsoft.Deployment.WindowsInstaller;
    using EasyDirectpH_Common.FirewallServiceControl;
    using EasyDirectpH_Panel.Data;
    using EasyDirectpH_Panel.Localization;

    /// <summary>
    /// Fills the installation settings from the package or the installed product and checks the firewall service.
    /// </summary>
    public class EasyDirectConfigurationHelper : IEasyDirectConfigurationHelper, IDisposable
    {
        private readonly IInstallationSettings installationSettings;

        public EasyDirectConfigurationHelper(IInstallationSettings installationSettings)
        {
            this.installationSettings = installationSettings;
        }

        /// <summary>
        /// Set when the user asked to cancel the running installation.
        /// </summary>
        public bool RequestInstallationCancel { get; set; }

        /// <summary>
        /// Whether the Windows Firewall service runs (firewall exceptions can only be set then).
        /// </summary>
        public bool CheckFirewallServiceActive()
        {
            try
            {
                using (ServiceController service = FirewallServiceController.FirewallService)
                {
                    return service.Status == ServiceControllerStatus.Running;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (Win32Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads product, version, language and folders from the session and detects an older or newer
        /// installed version of the same product family (upgrade code).
        /// </summary>
        public void InitializeDefaultValues(Session session)
        {
            var resources = LocalizationService.Instance.Resources;
            this.installationSettings.ProductId = session["ProductCode"];
            this.installationSettings.ProductName = session["ProductName"];
            this.installationSettings.ProductVersion = session["ProductVersion"];
            this.installationSettings.Language = new LanguageItem(resources.Resource0034);
            this.installationSettings.ProgramFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            this.installationSettings.ProgramFiles64Folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (string.IsNullOrEmpty(this.installationSettings.EasyDirectInstallationPath))
            {
                var folder = session["APPLICATIONFOLDER"];
                this.installationSettings.EasyDirectInstallationPath = !string.IsNullOrEmpty(folder)
                    ? folder
                    : Path.Combine(this.installationSettings.ProgramFiles64Folder, this.installationSettings.ProductName);
            }

            Version version;
            if (!Version.TryParse(this.installationSettings.ProductVersion, out version))
            {
                return;
            }
            var related = ProductInstallation.GetRelatedProducts(session["UpgradeCode"])
                .Where(p => !string.Equals(p.ProductCode, this.installationSettings.ProductId, StringComparison.OrdinalIgnoreCase) && p.ProductVersion != null)
                .ToList();
            this.installationSettings.PreviousVersionDetected = related.Any(p => p.ProductVersion < version);
            this.installationSettings.NewerVersionDetected = related.Any(p => p.ProductVersion > version);
        }

        /// <summary>
        /// Takes over the folder of the installed version whose package lies at <paramref name="fullPath"/>.
        /// </summary>
        /// <returns>false when that package or its installation is not found</returns>
        public bool LoadInstalledEasyDirectConfigurations(string fullPath)
        {
            if (!File.Exists(fullPath))
            {
                return false;
            }
            using (Session package = Installer.OpenPackage(fullPath, true))
            {
                var installed = ProductInstallation.GetRelatedProducts(package["UpgradeCode"])
                    .FirstOrDefault(p => !string.IsNullOrEmpty(p.InstallLocation));
                if (installed == null)
                {
                    return false;
                }
                this.installationSettings.EasyDirectInstallationPath = installed.InstallLocation;
                return true;
            }
        }
    }
}
