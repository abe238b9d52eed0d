using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Deployment.WindowsInstaller;
using EasyDirectpH_Common.Database;
using EasyDirectpH_Panel.Data;
using EasyDirectpH_Panel.Properties;

namespace EasyDirectpH_Panel.Modules
{
    using EasyDirectpH_Common.Enum;

    /// <summary>
    /// All sizes here are whole megabytes. Casting to long truncates the value rather than rounding
    /// it.
    /// </summary>
    internal static class FileCostCalculator
    {
        internal static long GetAvailableDiskSpace (string destinationDrive)
        {
            DriveInfo allDrives = new DriveInfo (destinationDrive);
            // The value is in bytes, divided by 1048576 to give MB. For example, 5,368,709,120
            // bytes gives 5120.
            return allDrives.AvailableFreeSpace / (1024 * 1024);
        }
        
        /// <summary>
        /// Get EDPH features disk cost
        /// </summary>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns>ceiled cost in MB</returns>
        internal static long GetRequiredDiskSpaceForEDpHComponents(IInstallationSettings installationSettings)
        {
            if (installationSettings.InstallationMode == InstallationMode.Install)
            {
                return GetFileCostInInstallMode(installationSettings);
            }
                     
            return GetFileCostInMaintenanceMode(installationSettings);
        }

        /// <summary>
        /// Get the files cost for EDPH features in install mode on current user selected features.
        /// </summary>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns>returns the file cost in MB</returns>
        private static long GetFileCostInInstallMode(IInstallationSettings installationSettings)
        {
            // When the package cannot be opened or costed, a fixed estimate of 750 MB is used
            // instead.
            const double EnsureFileSize = 750.0;

            var location = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            var directory = Path.GetDirectoryName(location.LocalPath);
            if (directory == null)
            {
                return (long)EnsureFileSize;
            }
            var file = Path.Combine(directory, Settings.Default.EasyDirectInstallation);

            if (!File.Exists(file))
            {
                return (long)EnsureFileSize;
            }

            try
            {
                using (Session fileCostSession = Installer.OpenPackage(file, false))
                {
                    return CalculateFileCostForGivenFeatures(fileCostSession, installationSettings);
                }
            }
            catch (ArgumentException)
            {
                return 750;
            }
            catch (InstallerException)
            {
                return 750;
            }
        }
        /// <summary>
        /// Get the files cost for EDPH features in Maintenance mode based on current selected and installed features.
        /// </summary>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns>returns the file cost in MB</returns>
        private static long GetFileCostInMaintenanceMode(IInstallationSettings installationSettings)
        {
            try
            {
                using (Session fileCostSession = Installer.OpenProduct(Settings.Default.EasyDirectProductCode))
                {
                    return CalculateFileCostForGivenFeatures(fileCostSession, installationSettings);
                }
            }
            catch (ArgumentException)
            {
                return 750;
            }
            catch (InstallerException)
            {
                return 750;
            }
        }

        /// <summary>
        /// Calculate files cost for dynamically generated feature list based on user preference in maintenance page.
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns></returns>
        private static long CalculateFileCostForGivenFeatures(Session session, IInstallationSettings installationSettings)
        {
            double featureCost = 0;

            session.DoAction("CostInitialize");
            session.DoAction("FileCost");
            session.DoAction("CostFinalize");
            session.DoAction("InstallValidate");

            FeatureInfo mainFeatureInfo = session.Features["ProductFeature"];
            // Only ProductFeature is costed, taking its local-install cost without parents or
            // children.
            featureCost += mainFeatureInfo.GetCost(false, false, InstallState.Local);

            // Bytes are converted to MB with 50 MB of headroom added. For example, 104,857,600
            // bytes becomes 100 + 50 = 150.
            double cost = (featureCost / 1048576.0) + 50;
            long finalcost = (long)cost;

            return finalcost;
        }

        //EasyDirect™ pH MSI file always having same cost for SQL instance and EasyDirectDB,so we are returning the sql files cost here
        public static long GetFileCostForSQLServerAndDatabase(IInstallationSettings installationSettings, DBOperation databaseOperation)
        {
            double cost = 0;
            
            if (installationSettings.ShouldInstallSqlServer() || installationSettings.ShouldUpgradeSqlServer())
            {
                cost = cost + 1024;
                cost = cost + 1024;
            }
            else if (!installationSettings.ShouldInstallSqlServer() && databaseOperation == DBOperation.Install)
            {
                cost = cost + 1024;
            }

            return (long) cost;            
        }        
    }

    internal static class CommandLineBuilder
    {
        /// <summary>
        /// Generates CommandlineParameter for installer depending on the selected product features
        /// </summary>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns>command line string</returns>
        internal static string BuildInstallCommandLineParameter(IInstallationSettings installationSettings)
        {
            List<string> installList = new List<string>();
            installList.Add("ProductFeature");
            
            if (installList.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder commandLine = new StringBuilder();
            commandLine.Append("ADDLOCAL=");
            commandLine.Append(string.Join(",", installList));

            return commandLine.ToString();
        }

       /// <summary>
        /// Generates PropertyCommandlineParameter for installer depending on the EDPH & Database properties
       /// </summary>
       /// <param name="includeTargetDir">Indicates whether INSTALLDIR needs to be included or not</param>
       /// <param name="installationSettings">installationSettings</param>
       /// <param name="databaseSettings">databaseSettings</param>
       /// <returns>command line string</returns>
        internal static string BuildPropertyCommandLineParameter(bool includeTargetDir, IInstallationSettings installationSettings, IDatabaseSettings databaseSettings)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();

            StringBuilder commandLine = new StringBuilder();

            // Every operation the wizard pages choose is passed on; Error leaves DBOPERATION out of the
            // command line.
            switch (databaseSettings.DatabaseOperation)
            {
                case DBOperation.None:
                case DBOperation.Install:
                case DBOperation.Remove:
                case DBOperation.Backup:
                case DBOperation.Update:
                    properties.Add("DBOPERATION", databaseSettings.DatabaseOperation.ToString());
                    break;
            }          

            properties.Add("EXTERNALUI", "TRUE");
            // A bool's ToString gives "True" or "False", and the enums pass their member names.
            properties.Add("SKIPFIREWALLEXCEPTIONS", installationSettings.SkipFirewallExceptions.ToString());
            properties.Add("INSTALLMODE", installationSettings.InstallationMode.ToString());
            properties.Add("DRIVERINSTALLMODE", installationSettings.DriverInstallationMode.ToString());
            if (includeTargetDir)
            {
                properties.Add("APPLICATIONFOLDER", installationSettings.EasyDirectInstallationPath);
            }

            foreach (KeyValuePair<string, string> entry in properties)
            {
                commandLine.Append(entry.Key);
                commandLine.Append("=\"");
                commandLine.Append(entry.Value);
                commandLine.Append("\" ");
            }

            return commandLine.ToString();
        }
            
        /// <summary>
        /// Generates ModifyCommandlineParameter for installer depending on the features user wants to install and remove
        /// </summary>
        /// <param name="installationSettings">installationSettings</param>
        /// <returns>command line string</returns>
        internal static string BuildModifyCommandLineParameter(IInstallationSettings installationSettings)
        {
            string installProperties = BuildInstallCommandLineParameter(installationSettings);

            List<string> removeList = new List<string>();

            StringBuilder removeCommandLine = new StringBuilder();
            if (removeList.Count != 0)
            {
                removeCommandLine.Append("REMOVE=");
                removeCommandLine.Append(string.Join(",", removeList));
            }

            List<string> reinstallList = new List<string>();

            IList<string> installServiceList = BuildModifyServiceList(installationSettings).ToList();
            if (installServiceList.Count() != 0)
            {
                reinstallList.AddRange(installServiceList);
            }

            StringBuilder reinstallCommandLine = new StringBuilder();
            if (reinstallList.Count != 0)
            {
                reinstallCommandLine.Append("REINSTALL=");
                reinstallCommandLine.Append(string.Join(",", reinstallList));
            }

            return installProperties + " " + removeCommandLine + " " + reinstallCommandLine;
        }

        private static IEnumerable<string> BuildModifyServiceList(IInstallationSettings installationSettings)
        {
            List<string> serviceList = new List<string>();
            return serviceList;
        }
    }
}
