/*
 * Decides which wizard page the setup panel opens on and prepares the shared installation settings
 * for that page. StartEasyDirectpHInstallation resets the settings and records whether the named
 * SQL Server service exists. It then tries to open an already installed product, which leads to
 * the maintenance page or a failure page. Otherwise it opens the installer package stored beside
 * the running assembly, checks the installed SQL Server version and the USB driver version, and
 * navigates to the upgrade, home or failure page. Every outcome is reported through the navigation
 * service, and failures carry their text in LastInstallError.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using EasyDirectpH_Common.Database;
using EasyDirectpH_Panel.Data;
using EasyDirectpH_Panel.Properties;
using Shell32;
using System.Security;
using EasyDirectpH_Panel.Infrastructure.Helpers;
using EasyDirectpH_Panel.Infrastructure;

namespace EasyDirectpH_Panel.Services
{
    using EasyDirectpH_Common.Enum;
    
    public partial class InstallationService : LocalizeService,IInstallationService
    {
        private const int SqlTimeout = 10000;
        
        /// <summary>
        /// Named-instance service that IsSQLInstalled looks up; whether it exists is all that
        /// decides whether SQL Server is marked for installation.
        /// </summary>
        private const string SQLSERVICENAME = "MSSQL$EasyDirect";
        /// <summary>
        /// Exact version strings that StartEasyDirectpHInstallation treats as upgradable although
        /// their major version is 11; the equality test runs before the major-version-11 failure
        /// branch.
        /// </summary>
        private const string SQL2012SP4VERSION1 = "11.0.7001.0";
        private const string SQL2012SP4VERSION2 = "11.4.7001.0";
        private const string SQL2022MAJORVERSION = "16";

        /// <summary>
        /// Win32 call that copies every key=value line of one INI section into the buffer, each
        /// line ended by a null character and the whole list by a second one; ReadDriverVersion
        /// relies on that layout.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSection(
        string lpAppName,
        byte[] lpszReturnBuffer,
         int nSize,
        string lpFileName);

        private readonly INavigationService navigationService;
        private readonly IInstallationSettings installationSettings;
        private readonly IDatabaseSettings databasesettings;
        private readonly IEasyDirectConfigurationHelper easyDirectConfigurationHelper;
        private readonly IExternalProgramHelper externalProgramHelper;

        public InstallationService(INavigationService navigationService, IInstallationSettings installSettings, IDatabaseSettings databaseSettings, IEasyDirectConfigurationHelper easyDirectConfigurationHelper, IExternalProgramHelper externalProgramHelper)
        {
            this.navigationService = navigationService;
            this.installationSettings = installSettings;
            this.databasesettings = databaseSettings;
            this.easyDirectConfigurationHelper = easyDirectConfigurationHelper;
            this.externalProgramHelper = externalProgramHelper;
        }

        public void StartEasyDirectpHInstallation()
        {
            // The firewall flag is set before the settings reset below, and
            // InitializeInstallationSettings does not touch SkipFirewallExceptions, so the value
            // survives into the SKIPFIREWALLEXCEPTIONS property of the command line.
            installationSettings.SkipFirewallExceptions = !easyDirectConfigurationHelper.CheckFirewallServiceActive();

            // Silences Windows Installer's own dialogs for sessions opened in this process, so
            // only the wizard's pages are shown.
            Installer.SetInternalUI(InstallUIOptions.Silent);

            // Must come before the SQL check and the product lookup, since it clears fields that
            // those steps and the later branches fill in.
            this.InitializeInstallationSettings();

            // Only the service's existence counts here; a stopped service is started as a side
            // effect of the check.
            if (this.IsSQLInstalled())
            {
                installationSettings.IndicateSqlServerShouldInstalled(false);
            }
            else
            {
                installationSettings.IndicateSqlServerShouldInstalled(true);
            }

            // A true result means navigation has already happened, to maintenance or to a failure
            // page, so nothing more is done here.
            if (TryLoadExistingInstallation())
            {
                //EDPH already installed load the existing install session
                return;
            }

            var location = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            var directory = Path.GetDirectoryName(location.LocalPath);
            // Returns without navigating, so the wizard stays on whatever state it had.
            if (directory == null)
            {
                return;
            }
            var file = Path.Combine(directory, Settings.Default.EasyDirectInstallation);

            if (!File.Exists(file))
            {
                installationSettings.LastInstallError = string.Format("{0} \n{1}", Resources.Resource0054, file);
                this.navigationService.InstallFailed();
                return;
            }

            try
            {
                using (Session session = Installer.OpenPackage(file, false))
                {
                    // Features whose level does not exceed 1000 count as selected in this session,
                    // before default values are read from it.
                    session["INSTALLLEVEL"] = "1000";
                    installationSettings.InstallationMode = InstallationMode.Install;
                    easyDirectConfigurationHelper.InitializeDefaultValues(session);
                    // Sets DriverInstallationMode from the driver's setup.ini, which is looked for
                    // in the parent of the assembly's directory.
                    CheckForInstalledDriver(directory);
                    // Validate sql server version available along with EDPH installer
                    if (!installationSettings.ShouldInstallSqlServer()) 
                    {
                        string installedsqlversion = this.externalProgramHelper.GetInstalledSQLVersion(databasesettings.SQLInstanceName);
                        // The string must parse as a Version; a malformed value throws a
                        // FormatException, which is not caught in this method. Worked cases: major
                        // 12 to 14 only shows a warning and continues; 11.0.7001.0, 11.4.7001.0 or
                        // any major 15 marks SQL Server for upgrade; any other 11.x fails with
                        // Resource0069 plus Resource0075; below 11 fails with Resource0076; 16 and
                        // above pass unchanged.
                        Version installedSversion = new Version(installedsqlversion);
                        //Using major version of installed SQL
                        if (installedSversion.Major > 11 && installedSversion.Major < 15)
                        {
                            MessageBox.Show("It is recommended to upgrade SQL Server to the latest version of SQL Server 2022.", "EasyDirect™ pH Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                        else if (installedsqlversion.Equals(SQL2012SP4VERSION1) || installedsqlversion.Equals(SQL2012SP4VERSION2) || installedSversion.Major == 15)
                        {
                            installationSettings.IndicateSqlServerShouldUpgrade(true);
                        }

                        else if (installedSversion.Major == 11)
                        {
                            this.installationSettings.LastInstallError = Resources.Resource0069 + Resources.Resource0075;
                            this.navigationService.InstallFailed();
                            session.Close();
                            return;
                        }
                       
                        else if (installedSversion.Major < 11)
                        {
                            this.installationSettings.LastInstallError = Resources.Resource0076;
                            this.navigationService.InstallFailed();
                            session.Close();
                            return;
                        }
                    }
                    // PreviousVersionDetected and NewerVersionDetected were cleared by
                    // InitializeInstallationSettings, so here they hold only what was set since
                    // then.
                    if (this.installationSettings.PreviousVersionDetected)
                    {
                        // ProductVersion is read first because it comes from the open session,
                        // which is closed on the next line.
                        string ProductVersion = session["ProductVersion"];
                        session.Close();
                        this.installationSettings.PreviousVersionDetected = false;
                        string installedEDPHVersion = externalProgramHelper.GetInstalledEasyDirectVersion();
                        string installedEDPHPath = string.Empty;
                        // Substring test: any installed version text containing "1.0" finds the
                        // install folder through the shortcut on the common desktop; otherwise the
                        // helper supplies the path.
                        if (installedEDPHVersion.Contains("1.0"))
                        {
                            installedEDPHPath = GetPathFromShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), Resources.Resource0001 + ".lnk"));
                        }
                        else
                        {
                            installedEDPHPath = externalProgramHelper.GetInstalledEasyDirectPath();
                        }                       
                        // Joins the installed folder, the Resource0035 subfolder and the same
                        // package file name that is used beside this assembly; the existing
                        // configuration is loaded from that path before the upgrade page opens.
                        installationSettings.PreviousVersionPath = Path.Combine(installedEDPHPath, string.Format("{0}\\{1}", Resources.Resource0035, Settings.Default.EasyDirectInstallation));
                        easyDirectConfigurationHelper.LoadInstalledEasyDirectConfigurations(installationSettings.PreviousVersionPath);
                        installationSettings.PreviousVersionGUID = this.installationSettings.ProductId;
                        installationSettings.LastInstallError = string.Empty;
                        installationSettings.InstallationMode = InstallationMode.Upgrade;
                        installationSettings.PreviousVersion = installedEDPHVersion;
                        installationSettings.ProductVersion = ProductVersion;
                        installationSettings.ShouldUninstallPrevious = true;
                        this.navigationService.Upgrade();
                    }
                    else if (this.installationSettings.NewerVersionDetected == false)
                    {
                        // No previous version and no newer one leads to the welcome page; an
                        // already installed newer version leads to the failure page below.
                        this.navigationService.Home();
                    }
                    else
                    {
                        this.navigationService.InstallFailed();
                    }
                    session.Close();
                }
            }
            catch (InstallerException)
            {
                // Any installer error while the package is open ends on the failure page with
                // Resource0055; other exception types are not handled here.
                installationSettings.LastInstallError = Resources.Resource0055;
                this.navigationService.InstallFailed();
                return;
            }    
        }

        /// <summary>
        /// Returns true whenever it has already navigated, so the caller must stop; it returns
        /// false only when OpenProduct rejects the product code or returns null.
        /// </summary>
        private bool TryLoadExistingInstallation()
        {
            try
            {
                // Opening by product code succeeds only for an installed product; the
                // not-installed case arrives as the ArgumentException handled below.
                Session mySession = Installer.OpenProduct(Settings.Default.EasyDirectProductCode);
                if (mySession != null)
                {
                    // Maintenance requires membership in the built-in Administrators group; a
                    // non-member and a failing role check each end on the failure page, with
                    // different messages.
                    var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    var administratorRole = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    try
                    {
                        if (!principal.IsInRole(administratorRole))
                        {
                            installationSettings.LastInstallError = Resources.Resource0056;
                            this.navigationService.InstallFailed();
                            return true;
                        }   
                    }
                    catch (SecurityException)
                    {
                        installationSettings.LastInstallError = Resources.Resource0057;
                        this.navigationService.InstallFailed();
                        return true;
                    }
                    // Defaults are loaded from the installed product's session before the
                    // maintenance page activates, so they are in place when that page is shown.
                    easyDirectConfigurationHelper.InitializeDefaultValues(mySession);
                    this.navigationService.Maintenance();
                    mySession.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (InstallerException)
            {
                installationSettings.LastInstallError = Resources.Resource0055;
                this.navigationService.InstallFailed();
                return true;
            }
            catch (ArgumentException)
            {
                //This means EDPH is not installed
                return false;
            }         
        }

        /// <summary>
        /// Installs the driver when no version is reported or when the reported version is older
        /// than the ProductVersion in setup.ini; an equal or newer one sets None. Example:
        /// installed 2.0.0 against setup 2.1.0 compares below zero, so the mode is Install. If
        /// setup.ini yields no version, the mode stays as InitializeInstallationSettings left it,
        /// None.
        /// </summary>
        private void CheckForInstalledDriver(string executablePath)
        {
            string installedVersion = externalProgramHelper.CheckMTDriverVersion();

            if (!string.IsNullOrEmpty(installedVersion))
            {
                Version installedDriverVersion = new Version(installedVersion);

                string pathToSetupIni = Path.Combine(Directory.GetParent(executablePath).FullName, "USBSerialPortDriver\\setup.ini");
                string setupDriverVersion = ReadDriverVersion(pathToSetupIni, "setup_common");

                if (!string.IsNullOrEmpty(setupDriverVersion))
                {
                    Version setupVersion = new Version(setupDriverVersion);
                    if (installedDriverVersion.CompareTo(setupVersion) >= 0)
                    {
                        installationSettings.DriverInstallationMode = InstallationMode.None;                        
                    }
                    else
                    {
                        installationSettings.DriverInstallationMode = InstallationMode.Install;
                    }
                }
            }
            else
            {
                installationSettings.DriverInstallationMode = InstallationMode.Install;                
            }
        }

        #region METHODS

        /// <summary>
        /// Returns the value of the first ProductVersion key in the section, or an empty string
        /// when the key is absent or empty or when any exception occurs.
        /// </summary>
        private string ReadDriverVersion(string iniFilePath, string sectionName)
        {
            try
            {
                // read the complete section into a string
                byte[] Sectionsectionbyte = new byte[4096];
                // A section longer than the 4096-byte buffer is cut off, so a ProductVersion line
                // past that point is not found.
                GetPrivateProfileSection(sectionName, Sectionsectionbyte, 4096, iniFilePath);

                // process the string data
                string allsectiondata = Encoding.ASCII.GetString(Sectionsectionbyte).Trim('\0');
                // Trimming the trailing nulls first keeps the empty entries from the double-null
                // ending out of the split. Example: the bytes for "a=1\0ProductVersion=1.2.3\0\0"
                // give two lines, and the second returns "1.2.3".
                string[] lineseperate = allsectiondata.Split('\0');
                foreach (string str in lineseperate)
                {
                    string[] eachkeyvalues = str.Split('=');
                    // A line with no '=' or with more than one is skipped, and the key match is
                    // case-sensitive.
                    if (eachkeyvalues.Length == 2)
                    {
                        if (eachkeyvalues[0].Equals("ProductVersion") && !string.IsNullOrEmpty(eachkeyvalues[1]))
                        {
                            return eachkeyvalues[1];
                        }
                    }
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Creates the Windows shell's COM object from its ProgID and calls its NameSpace method
        /// late-bound, returning the shell folder for the given path or special-folder value.
        /// </summary>
        private Folder GetShell32NameSpaceFolder(object folder)
        {
            Type shellAppType = Type.GetTypeFromProgID("Shell.Application");
            object shell = Activator.CreateInstance(shellAppType);
            return (Folder)shellAppType.InvokeMember("NameSpace", BindingFlags.InvokeMethod, null, shell, new[] { folder });
        }
              
         
        /// <summary>
        /// Check if SQL is installed already
        /// </summary>
        /// <returns>Indicated whether the SQL server is installed on the PC</returns>
        public bool IsSQLInstalled()
        {
            try
            {
                // ServiceController does not check the name when it is created; reading Status for
                // a missing service throws, and the catch turns that into false. A stopped service
                // is started without waiting, and the method still returns true, but a failing
                // start also yields false.
                ServiceController sc = new ServiceController(SQLSERVICENAME);

                if (sc != null)
                {
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Initializes required default property values for installation
        /// </summary>
        private void InitializeInstallationSettings()
        {
            // Puts every field the startup path reads back into a blank state, so a repeated run
            // does not inherit results from an earlier one; SkipFirewallExceptions is not reset
            // here.
            this.installationSettings.EasyDirectInstallationPath = string.Empty;
            this.installationSettings.ProgramFilesFolder = string.Empty;
            this.installationSettings.ProgramFiles64Folder = string.Empty;
            this.installationSettings.LastInstallError = string.Empty;
            this.installationSettings.InstallationMode = InstallationMode.Install;
            // None is the driver default; CheckForInstalledDriver overwrites it only when it can
            // reach a decision.
            this.installationSettings.DriverInstallationMode = InstallationMode.None;

            this.installationSettings.NewerVersionDetected = false;
            this.installationSettings.PreviousVersionDetected = false;
            this.installationSettings.PreviousVersionPath = string.Empty;
            this.installationSettings.PreviousVersion = string.Empty;
            this.installationSettings.PreviousVersionGUID = string.Empty;
            this.installationSettings.LogFilePath = string.Empty;
            this.installationSettings.HasLogFile = false;
            this.installationSettings.ProductId = string.Empty;
            this.installationSettings.ProductVersion = string.Empty;
            this.installationSettings.IsRebootRequired = false;
            this.installationSettings.ShowLogFile = false;
            this.installationSettings.ShouldRebootNow = false;
        }

        #endregion
    }
}
