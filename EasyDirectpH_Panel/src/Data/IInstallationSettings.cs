/*
 * Contract for the installer's mutable settings: paths, product identity, previous or newer
 * version detection, log and reboot flags, licence acceptance, language, and the main and driver
 * installation modes. Every property is read-write, so whoever holds an instance can change what
 * other holders read. The SQL Server install and upgrade choices are not properties: each is
 * written through an Indicate method and read back through the matching Should method.
 */
using EasyDirectpH_Common.Enum;

namespace EasyDirectpH_Panel.Data
{
    public interface IInstallationSettings
    {
        string EasyDirectInstallationPath { get; set; }
        string ProgramFilesFolder { get; set; }
        string ProgramFiles64Folder { get; set; }
        string LastInstallError { get; set; }
        InstallationMode InstallationMode { get; set; }
        bool PreviousVersionDetected { get; set; }
        string PreviousVersionPath { get; set; }
        string PreviousVersionGUID { get; set; }
        bool ShouldUninstallPrevious { get; set; }
        string LogFilePath { get; set; }
        bool HasLogFile { get; set; }
        string ProductId { get; set; }
        string ProductName { get; set; }
        bool IsRebootRequired { get; set; }
        bool ShowLogFile { get; set; }
        bool ShouldRebootNow { get; set; }
        bool LicenseAgreementAccepted { get; set; }
        void IndicateSqlServerShouldInstalled(bool value);
        bool ShouldInstallSqlServer();
        void IndicateSqlServerShouldUpgrade(bool value);
        bool ShouldUpgradeSqlServer();
        LanguageItem Language { get; set; }
        string ProductVersion { get; set; }
        string PreviousVersion { get; set; }
        bool SkipFirewallExceptions { get; set; }
        bool NewerVersionDetected { get; set; }
        InstallationMode DriverInstallationMode { get; set; }

    }
}
