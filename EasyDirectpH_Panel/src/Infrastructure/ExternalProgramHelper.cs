namespace EasyDirectpH_Panel.Infrastructure
{
    using System;
    using System.Linq;
    using Microsoft.Deployment.WindowsInstaller;
    using Microsoft.Win32;
    using EasyDirectpH_Panel.Localization;

    /// <summary>
    /// Reads what is installed on this computer: EasyDirect pH (from Windows Installer), the SQL Server
    /// instance, the USB serial port driver and the .NET Framework (from the registry).
    /// </summary>
    public class ExternalProgramHelper : IExternalProgramHelper
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string UninstallKeyWow64 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// The version of the installed EasyDirect pH, or "" when it is not installed.
        /// </summary>
        public string GetInstalledEasyDirectVersion()
        {
            var product = FindEasyDirect();
            return product?.ProductVersion?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The folder of the installed EasyDirect pH, or "" when it is not installed.
        /// </summary>
        public string GetInstalledEasyDirectPath()
        {
            var product = FindEasyDirect();
            return product?.InstallLocation ?? string.Empty;
        }

        /// <summary>
        /// The version of the SQL Server instance (e.g. "11.0.7001.0"), or "" when it is not installed.
        /// </summary>
        public string GetInstalledSQLVersion(string sqlInstanceName)
        {
            using (var names = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
            {
                var instanceId = names?.GetValue(sqlInstanceName) as string;
                if (instanceId == null)
                {
                    return string.Empty;
                }
                using (var version = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceId + @"\MSSQLServer\CurrentVersion"))
                {
                    return version?.GetValue("CurrentVersion") as string ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// The version of the installed USB serial port driver, or "" when it is not installed.
        /// </summary>
        public string CheckMTDriverVersion()
        {
            foreach (var uninstallKey in new[] { UninstallKey, UninstallKeyWow64 })
            {
                using (var products = Registry.LocalMachine.OpenSubKey(uninstallKey))
                {
                    if (products == null)
                    {
                        continue;
                    }
                    foreach (var name in products.GetSubKeyNames())
                    {
                        using (var product = products.OpenSubKey(name))
                        {
                            var displayName = product?.GetValue("DisplayName") as string;
                            if (displayName != null && displayName.IndexOf("USB Serial Port", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                return product.GetValue("DisplayVersion") as string ?? string.Empty;
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The release number of the installed .NET Framework 4.x, or 0.
        /// </summary>
        public int GetInstalledDotNetFrameworkVersion()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                var release = key?.GetValue("Release");
                return release is int ? (int)release : 0;
            }
        }

        private static ProductInstallation FindEasyDirect()
        {
            var productName = LocalizationService.Instance.Resources.Resource0001;
            return ProductInstallation.AllProducts.FirstOrDefault(p => p.ProductName == productName);
        }
    }
}
