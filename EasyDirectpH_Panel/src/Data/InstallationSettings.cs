/*
 * Keeps installation settings in memory as auto-properties or simple field-backed properties with
 * no validation, so each read returns exactly what was last written. Until something is set,
 * strings are null, bools false and enums at their zero value. The SQL Server install and upgrade
 * choices live in two private flags, and each flag is reached through a setter method and a query
 * method.
 */
using EasyDirectpH_Common.Enum;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirectpH_Panel.Data
{
    public class InstallationSettings : IInstallationSettings
    {
        /// <summary>
        /// Stores the given database settings reference without a null check, so a null argument is
        /// kept as is.
        /// </summary>
        public InstallationSettings(IDatabaseSettings databaseSettings)
        {
            this.databaseSettings = databaseSettings;
        }

        #region private fields
        private IDatabaseSettings databaseSettings;
        /// <summary>
        /// Starts false, so ShouldInstallSqlServer returns false until
        /// IndicateSqlServerShouldInstalled(true) is called.
        /// </summary>
        private bool shouldInstallSqlServer = false;
        /// <summary>
        /// Starts false, so ShouldUpgradeSqlServer returns false until
        /// IndicateSqlServerShouldUpgrade(true) is called.
        /// </summary>
        private bool shouldUpgradeSqlServer = false;
        private LanguageItem language;

        /// <summary>
        /// Backing field for LicenseAgreementAccepted, false by default, so the agreement counts as
        /// not accepted until it is set.
        /// </summary>
        private bool isLicenseAgreementAccepted;
        #endregion

        #region properties

        [ExcludeFromCodeCoverage]
        public string EasyDirectInstallationPath
        {
            get;
            set;
        }
        [ExcludeFromCodeCoverage]
        public string ProgramFilesFolder
        {
            get;
            set;
        }
        [ExcludeFromCodeCoverage]
        public string ProgramFiles64Folder
        {
            get;
            set;
        }
        [ExcludeFromCodeCoverage]
        public string LastInstallError
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public InstallationMode InstallationMode
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool PreviousVersionDetected
        {
            get;
            set;
        }
        [ExcludeFromCodeCoverage]
        public string PreviousVersionPath
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string PreviousVersionGUID
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool ShouldUninstallPrevious
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string LogFilePath
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool HasLogFile
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string ProductId
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string ProductName
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string ProductVersion
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public string PreviousVersion
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool IsRebootRequired
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool ShowLogFile
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool ShouldRebootNow
        {
            get;
            set;
        }

        /// <summary>
        /// Overwrites the install flag, so a later call with false clears an earlier true. This
        /// flag and the upgrade flag are independent, so both can be true at once.
        /// </summary>
        public void IndicateSqlServerShouldInstalled(bool value)
        {
            shouldInstallSqlServer = value;
        }

        public bool ShouldInstallSqlServer()
        {
            return shouldInstallSqlServer;
        }

        public void IndicateSqlServerShouldUpgrade(bool value)
        {
            shouldUpgradeSqlServer = value;
        }

        /// <summary>
        /// Returns the value from the last IndicateSqlServerShouldUpgrade call, or false if it was
        /// never called.
        /// </summary>
        public bool ShouldUpgradeSqlServer()
        {
            return shouldUpgradeSqlServer;
        }

        /// <summary>
        /// Backed by an explicit field with no checks, so null is accepted and returned unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public LanguageItem Language
        {
            get => language;
            set { language = value; }
        }

        [ExcludeFromCodeCoverage]
        public bool LicenseAgreementAccepted
        {
            get => isLicenseAgreementAccepted;
            set => isLicenseAgreementAccepted = value;
        }

        [ExcludeFromCodeCoverage]
        public bool SkipFirewallExceptions
        {
            get;
            set;
        }

        [ExcludeFromCodeCoverage]
        public bool NewerVersionDetected
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only property here without ExcludeFromCodeCoverage. It is separate from
        /// InstallationMode, so setting one leaves the other unchanged.
        /// </summary>
        public InstallationMode DriverInstallationMode
        {
            get;set;
        }

        #endregion
    }
}
