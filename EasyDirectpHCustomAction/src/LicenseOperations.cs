/*
 * During an upgrade, copies the license file from the install folder to a folder under the Public
 * profile, records an install date in the machine registry, and validates the license. Settings
 * come from CustomActionData parsed as key=value pairs. Any mode other than Upgrade returns
 * Success before any file or registry work. A failed validation is only logged, while any
 * exception ends the action with Failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EasyDirectpH_Common;
using EasyDirectpH_Common.License;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Handles License Operations
    /// </summary>
   public static class LicenseOperations
    {
        /// <summary>
        /// Defaults to Install and is overwritten from INSTALLMODE on each call.
        /// </summary>
        static EasyDirectpH_Common.Enum.InstallationMode installationMode = EasyDirectpH_Common.Enum.InstallationMode.Install;
        static Dictionary<string, string> parameters;

        static string installmode = string.Empty;
        static string destfolder = string.Empty;
        /// <summary>
        /// The file name is used for both the source and the destination path.
        /// </summary>
        static string LicenseFileName = "EDPh.lf";

        /// <summary>
        /// Excute License Operations
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <returns>Returns specific values giving execution to Installer service</returns>
        [CustomAction]
        public static ActionResult ExecuteLicenseOperations(Session session)
        {
            #region Variables
            ActionResult cusAction = ActionResult.Success;

            Logger.LogExecute(session, "Begin ExecuteLicenseOperations()");
            Logger.SimpleActionStartMessage(session, "Execute.ExecuteLicenseOperations", "Executing License Operations...", null);
            // Reports 0 ticks of a total of 1.
            InstallMessages.UpdateProgressBar(session, 0, 1);
            #endregion
            
            try
            {
                parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                DbConnectionStringBuilder bd = new DbConnectionStringBuilder();
                bd.ConnectionString = session["CustomActionData"];

                // Each key=value pair from CustomActionData becomes one string entry, and key
                // lookups ignore case.
                foreach (KeyValuePair<string, object> entry in bd)
                {
                    parameters.Add(entry.Key, entry.Value as string);
                }

                // A missing key leaves installmode or destfolder null.
                parameters.TryGetValue("INSTALLMODE", out installmode);
                parameters.TryGetValue("DEST_FOLDER", out destfolder);

                try
                {
                    // A null mode throws ArgumentNullException, which derives from
                    // ArgumentException, so a missing mode and an unknown mode both fall back to
                    // Install below.
                    installationMode = (EasyDirectpH_Common.Enum.InstallationMode)Enum.Parse(typeof(EasyDirectpH_Common.Enum.InstallationMode), installmode);
                }
                catch (ArgumentException)
                {
                    installationMode = EasyDirectpH_Common.Enum.InstallationMode.Install;
                }

                

                // Install, the fallback, and every other mode except Upgrade return here, before
                // the file copy, the registry write and validation.
                if (installationMode != EasyDirectpH_Common.Enum.InstallationMode.Upgrade)
                    return ActionResult.Success;

                // For example, DEST_FOLDER "C:\App" gives "C:\App\License\" followed by the file
                // name.
                string sourceLicenseFile = System.IO.Path.Combine(destfolder, "License\\" + LicenseFileName);
                // If the Public environment variable is unset, Path.Combine receives null and
                // throws ArgumentNullException, which the outer catch turns into Failure.
                string publicFolder = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("Public"), "Synerex Alnolor\\EasyDirect pH");
                string destLicenseFile = System.IO.Path.Combine(publicFolder, LicenseFileName);

                // With no source file the copy is skipped, but the registry write and validation
                // still run.
                if (System.IO.File.Exists(sourceLicenseFile))
                {
                    if (!System.IO.Directory.Exists(publicFolder))
                    {
                        System.IO.Directory.CreateDirectory(publicFolder);
                    }

                    // An existing destination file is never overwritten, so a license already in
                    // the public folder is kept.
                    if (!System.IO.File.Exists(destLicenseFile))
                    {
                        System.IO.File.Copy(sourceLicenseFile, destLicenseFile);
                    }          
                    
                }

                #region Validate License

                Logger.SimpleActionStartMessage(session, "Execute.ExecuteLicenseOperations", "Validating License...", null);
                
                // The registry value is written before validation runs.
                WriteRegistryInformation();


              
                LicenseController licenseController = new LicenseController();
                // A false result is only logged, and cusAction stays Success.
                if (licenseController.ValidateLicense() == false)
                {
                    Logger.LogExecute(session, "Could not validate License");
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.LogExecute(session, "Error : " + ex.Message);

                cusAction = ActionResult.Failure;
                return cusAction;
            }

            return cusAction;
        }


        /// <summary>
        /// Opens the application key under HKLM for writing, or creates it if missing, and writes
        /// InstallInfo only when it is absent. Later runs therefore keep the first value written.
        /// </summary>
        private static void WriteRegistryInformation()
        {
            RegistryKey appKey = null;

            appKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Synerex Alnolor\\EasyDirect pH", true);
            if (appKey == null)
            {
                appKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Synerex Alnolor\\EasyDirect pH");
            }

            object obj = appKey.GetValue("InstallInfo");
            if (obj==null)
            {
                // The culture from "en" supplies a Gregorian calendar whatever the machine's own
                // culture is.
                System.Globalization.CultureInfo c = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                // Builds eight digits: a four-digit year, then a two-digit month and a two-digit
                // day. Comparing these values as numbers therefore follows date order.
                String info = c.Calendar.GetYear(DateTime.Now).ToString("0000") + c.Calendar.GetMonth(DateTime.Now).ToString("00") + c.Calendar.GetDayOfMonth(DateTime.Now).ToString("00");
                
                // The digit string is stored with DWord kind, not as a string value.
                appKey.SetValue("InstallInfo", info, RegistryValueKind.DWord);
            }
           
        }
    }
}
