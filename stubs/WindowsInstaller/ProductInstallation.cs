// Stand-in for WiX DTF (Microsoft.Deployment.WindowsInstaller): the installed products of the stand-in installer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>An installed product.</summary>
    public class ProductInstallation
    {
        private readonly Dictionary<string, string> properties;

        internal ProductInstallation(string productCode, Dictionary<string, string> properties)
        {
            ProductCode = productCode;
            this.properties = properties;
        }

        /// <summary>Every product the installer has installed.</summary>
        public static IEnumerable<ProductInstallation> AllProducts => Installer.InstalledProducts();

        /// <summary>The installed products of an upgrade code.</summary>
        public static IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeCode) =>
            AllProducts.Where(p => string.Equals(p.Property("UpgradeCode"), upgradeCode, StringComparison.OrdinalIgnoreCase)).ToList();

        public string ProductCode { get; }

        public string ProductName => Property("ProductName");

        public Version ProductVersion => Version.TryParse(Property("ProductVersion"), out var v) ? v : null;

        /// <summary>The folder the product was installed to (ARPINSTALLLOCATION).</summary>
        public string InstallLocation => Property("ARPINSTALLLOCATION");

        private string Property(string name) => properties.TryGetValue(name, out var value) ? value : string.Empty;
    }
}
