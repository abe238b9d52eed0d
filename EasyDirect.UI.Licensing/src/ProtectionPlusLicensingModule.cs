/*
 * Decides the license state of the application from an SKCLNET LFile license file and reports
 * changes to subscribers. ValidateRegistration first stores the file names, password and registry
 * path in one shared LicenseDetails object, then InitProtection configures the LFile from them and
 * CheckRegistration sets a soft expiry date from the registry install date. The LFile's expiry
 * mode, days left and clock checks then pick the state. RegisterApplication and the LFile's
 * Expired event change that same object later and raise LicenseStateChangedEvent on background
 * threads, so callers holding the returned object see those changes.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Globalization;
using System.Linq;
using EasyDirect.UI.Licensing.EventArguments;

using EasyDirect.UI.HardwareIDGenerator;
using MT.SWF.Licensing;
using SKCLNET;
using EasyDirect.Common.Logging;

namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// ProtectionPlusLicensingModule inherits from ILicensingModule,  module provides the entry point for all 
    /// Licensing happens in the EShop.
    /// </summary>
    public class ProtectionPlusLicensingModule : ILicensingModule
    {
        /// <summary>
        /// The single LFile that InitProtection configures and that CheckRegistration,
        /// RegisterApplication and OnExpired read and write; this module owns it and disposes it.
        /// </summary>
        private readonly LFile licenseLFile = new LFile();
        /// <summary>
        /// One instance for the module's lifetime: every ValidateRegistration call returns this
        /// same reference, and notifications pass it too, so later state changes show through
        /// references callers already hold.
        /// </summary>
        private readonly LicenseDetails licenseDetailsInstance = new LicenseDetails();

        /// <summary>
        /// Read by ValidateRegistration to choose Invalid; CheckRegistration sets it to false when
        /// no install date can be read.
        /// </summary>
        private bool registryError;

        /// <summary>
        /// Get or sets the caller.
        /// </summary>
        /// <value>
        /// The caller.
        /// </value>
        public CallingClientIdentity Caller { get; set; }

        /// <summary>
        /// Opens the license file and generates the license request key.
        /// </summary>
        private void InitProtection()
        {
            //Look for a license file for this control
            licenseLFile.Name = "axlFile1";
            // The control is only set up when LibTest returns the expected value; otherwise the
            // method stops here with the LFile unconfigured, no hardware ID and no LRI key.
            if (licenseLFile.LibTest(0x5f74bbb5) != 0xc45cb2)
            {
                return;
            }
            //hide it
            licenseLFile.Visible = false;
            //set control props
            licenseLFile.CPAlgorithm = 2;
            licenseLFile.CPAlgorithmDrive = "C";
            licenseLFile.LFOpenFlags = 0;
            // Kept disabled while its properties are set and enabled again only after the file
            // name, password and expiry mode are in place.
            licenseLFile.Enabled = false;
            licenseLFile.TCSeed = 357;
            // Reads RealFile and Password, so ValidateRegistration must store them before calling
            // this method.
            licenseLFile.LFName = licenseDetailsInstance.RealFile;
            licenseLFile.LFPassword = licenseDetailsInstance.Password;

            //disable features not working properly in validation besides tampering
            if (licenseLFile.ExpireMode == "N" && licenseLFile.CPCheck(0) != 1)
            {
                // A file in mode "N" whose CPCheck(0) result is not 1 is handled as a time-limited
                // "D" file, which sends ValidateRegistration into the unregistered branch.
                licenseLFile.ExpireMode = "D";
            }
            licenseLFile.Enabled = true;
            int userCounter = 0;
            // Links the temp file to the license file; the returned code is only used below, to
            // detect a new installation.
            int errorno = licenseLFile.LFAlias(licenseDetailsInstance.TempFile, 15, SKLFTYPES.lf_DiskLinked, licenseLFile.LFPassword, ref userCounter);
            licenseLFile.StatusChkInterval = 60;//check status once a minute.
            // Each call to this method subscribes OnExpired to the LFile's Expired event.
            licenseLFile.Expired += OnExpired;
            //reset the registration if it is a new insatllation
            if (errorno == 1 && this.Caller == CallingClientIdentity.Installer)
            {
                // Only when the caller is the installer and LFAlias returned 1 is the registration
                // reset with CPAdd(0, 0).
                licenseLFile.CPAdd(0, 0);
            }
            var hardwareIdValue = new HardwareIDGenerator.HardwareIDGenerator();
            var hardwareidString = hardwareIdValue.GenerateHardwareID();
            licenseDetailsInstance.HardwareID = hardwareidString;

            // Generate Lri keys
            var lriGenerator = new LriGenerator();
            // The LRI key is built from this machine's hardware ID plus the edition, version,
            // level and ID fixed as static values in LicenseDetails.
            lriGenerator.SetHardwareId(licenseDetailsInstance.HardwareID);
            lriGenerator.SetProductEdition(licenseDetailsInstance.ProductEdition);
            lriGenerator.SetProductVersion(licenseDetailsInstance.ProductVersion);
            lriGenerator.SetProductLevel(licenseDetailsInstance.ProductLevel);
            lriGenerator.SetProductId(licenseDetailsInstance.ProductID);
            licenseDetailsInstance.LRIKey = lriGenerator.GenerateLri();
        }

        /// <summary>
        /// On Expired
        /// </summary>
        private void OnExpired()
        {

            // Records the LFile's expiry, clock and error status in the log before the state is
            // overwritten.
            string expiredString = string.Format(CultureInfo.InvariantCulture,
                "Exptired: {0}, Days Left: {1}, Expired Date Soft: {2}, Expire Mode: {3}, IsClockTurnedBack: {4}, LastErrorNumber: {5}, LastErrorString: {6}",
                licenseLFile.IsExpired, licenseLFile.DaysLeft, licenseLFile.ExpireDateSoft, licenseLFile.ExpireMode, licenseLFile.IsClockTurnedBack, licenseLFile.LastErrorNumber, licenseLFile.LastErrorString);
            Logger.LogInfo("License file fired expired event."+ expiredString);
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Expired;
            // Subscribers receive the shared LicenseDetails whose state is now Expired.
            NotifyLicenseStateChanged(licenseDetailsInstance);         
        }
        

        /// <summary>
        /// Validate the registration
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="password"></param>
        /// <param name="registryEntry"></param>
        public LicenseDetails ValidateRegistration(
            string realFileName,
            string tempFileName,
            string password,
            string registryEntry)
        {
            
            // These values are stored first because InitProtection reads RealFile, Password and
            // TempFile, and GetInstallDate opens RegistryEntry.
            this.licenseDetailsInstance.Password = password;
            this.licenseDetailsInstance.RealFile = realFileName;
            this.licenseDetailsInstance.TempFile = tempFileName;
            this.licenseDetailsInstance.RegistryEntry = registryEntry;

            Logger.LogInfo("Validating the registration");

            // Without the real license file the LFile is never configured and the state is
            // Invalid.
            if (!File.Exists(licenseDetailsInstance.RealFile))
            {               
                licenseDetailsInstance.CurrentLicenseState = LicenseState.Invalid;
                Logger.LogInfo("Unable to locate the real lf file");            
            }
            else
            {
                this.InitProtection(); //start protection
                   
                 // Returns true only when the LFile is in mode "N"; in other modes it may first
                 // write a soft expiry date, which the checks below then read through IsExpired
                 // and DaysLeft.
                 bool _filledRegistration = this.CheckRegistration();
                 if (!_filledRegistration && licenseLFile.ExpireMode == "D")
                 {
                     // Checks run in a fixed order, so the first match wins: expired, then
                     // tampered, clock reversed, registry error, and finally a normal trial.
                     if (licenseLFile.IsExpired || licenseLFile.GetUserOption(5))
                     {
                         licenseDetailsInstance.CurrentLicenseState = LicenseState.Expired;
                     }
                     else if (licenseLFile.DaysLeft > licenseLFile.GetVarNum(SKGETVARNUM.md_MaxExpireSoftDays))
                     {
                         // More days left than the maximum soft period allows is treated as
                         // tampering; for example, 45 days left against a maximum of 30 gives
                         // Tampered.
                         Logger.LogInfo(string.Format(CultureInfo.InvariantCulture, "Registration tampered allocated daysx:{0}, remaining days actual:{1}", licenseLFile.DaysLeft, licenseLFile.GetVarNum(SKGETVARNUM.md_MaxExpireSoftDays)));
                         licenseDetailsInstance.CurrentLicenseState = LicenseState.Tampered;
                     }
                     else if (licenseLFile.IsClockTurnedBack)
                     {
                         licenseDetailsInstance.CurrentLicenseState = LicenseState.ClockReversed;
                     }
                    else if (registryError)
                    {
                        licenseDetailsInstance.CurrentLicenseState = LicenseState.Invalid;
                        Logger.LogInfo("registry error occured/not avallable");
                    }
                    else
                    {
                        // Only in this trial state is NumberOfDaysRemaining updated.
                        licenseDetailsInstance.CurrentLicenseState = LicenseState.NotRegistered;
                        licenseDetailsInstance.NumberOfDaysRemaining = licenseLFile.DaysLeft;
                    }
                }
                else if (_filledRegistration && licenseLFile.ExpireMode == "N")
                {
                    // Reached after RegisterApplication has set mode "N", provided InitProtection
                    // did not switch the mode back to "D".
                    licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;
                }
                else
                {
                    licenseDetailsInstance.CurrentLicenseState = LicenseState.Invalid;
                }
            }

            // Always returns the module's single shared instance, whichever branch ran.
            return licenseDetailsInstance;            
        }

        /// <summary>
        /// Register the application
        /// </summary>
        public void RegisterApplication()
        {
            // Switching to mode "N" makes CheckRegistration return true on the next validation.
            licenseLFile.ExpireMode = "N";
            licenseLFile.CPAdd(0, 0);
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;
            NotifyLicenseStateChanged(licenseDetailsInstance);
        }

        /// <summary>
        /// Generic Event Handler for event
        /// </summary>
        public event EventHandler<LicensingEvtArgs> LicenseStateChangedEvent;

        /// <summary>
        /// Notify state change
        /// </summary>
        /// <param name="licenseStateValue"></param>
        private void NotifyLicenseStateChanged(LicenseDetails licenseStateValue)
        {
            // Handlers run off the caller's thread: the task walks the subscriber list and starts
            // each handler with its own BeginInvoke, so a handler that throws does not stop the
            // others.
            var t = new System.Threading.Tasks.Task(() =>
            {
                if (LicenseStateChangedEvent!=null)
                {
                    foreach (var d in LicenseStateChangedEvent.GetInvocationList())
                    {
                       ((EventHandler<LicensingEvtArgs>)d).BeginInvoke(this, 
                                    new LicensingEvtArgs(licenseStateValue), EndAsyncEvent<LicensingEvtArgs>, null);        
                    }
                }
            });
            t.Start();
        }

        /// <summary>
        /// EndAsyncEvent
        /// </summary>
        /// <typeparam name="TEventArgs"></typeparam>
        /// <param name="iar"></param>
        void EndAsyncEvent<TEventArgs>(IAsyncResult iar)
        where TEventArgs : EventArgs
        {
            // The cast to the remoting AsyncResult gives back the delegate that BeginInvoke
            // started, which EndInvoke needs.
            var ar = (System.Runtime.Remoting.Messaging.AsyncResult)iar;
            var invokedMethod = (EventHandler<TEventArgs>)ar.AsyncDelegate;

            try
            {
                // EndInvoke rethrows any exception the handler threw; it is written to the console
                // and not passed on.
                invokedMethod.EndInvoke(iar);
            }
            catch (Exception  ex)
            {
                Console.WriteLine( ex.ToString());
            }
        }
        
        /// <summary>
        /// Checks the registration and sets the soft expiry date when needed.
        /// </summary>
        /// <returns></returns>
        private bool CheckRegistration()
        {
            // Mode "N" counts as registered, and none of the soft-date and session steps below
            // run.
            if (this.licenseLFile.ExpireMode == "N") { return true; }

            // User string 6 holds the decimal tick count that the end of this method stores; it is
            // parsed as a decimal number and not as hex.
            string hexTicks = this.licenseLFile.GetUserString(6);
            long ticks = 0;

            try
            {
                if (hexTicks?.Length > 0)
                {
                    ticks = long.Parse(hexTicks, CultureInfo.InvariantCulture);
                }
                else if (this.licenseLFile.ExpireDateSoft == "0/0/0")
                {

                    Logger.LogInfo("Days left before:" + this.licenseLFile.DaysLeft);
                    Logger.LogInfo("Setting the soft date limit");
                    DateTime installationOn;
                    if (GetInstallDate(out installationOn))
                    {
                        Logger.LogInfo("date installation:" + installationOn.ToString(CultureInfo.InvariantCulture));
                        // Expiry is the install date plus the file's maximum soft days; with a
                        // maximum of 30, for example, it falls 30 days after installation.
                        DateTime expiryDate = installationOn.AddDays(licenseLFile.GetVarNum(SKGETVARNUM.md_MaxExpireSoftDays));
                        // The custom formatter is tried first; if it returns an empty string,
                        // DateTime formatting with the same pattern is used instead.
                        string formattedDateString = GetFormatedDateString(expiryDate, licenseLFile.DateFormat);
                        Logger.LogInfo("expiry date set:" + formattedDateString);
                        if (!string.IsNullOrEmpty(formattedDateString))
                        {
                            licenseLFile.ExpireDateSoft = formattedDateString;
                        }
                        else
                        {
                            licenseLFile.ExpireDateSoft = expiryDate.ToString(licenseLFile.DateFormat, CultureInfo.InvariantCulture);
                        }
                        Logger.LogInfo("Actual expiry date in lf file:" + licenseLFile.ExpireDateSoft.ToString(CultureInfo.InvariantCulture));
                        Logger.LogInfo("Days left after:" + licenseLFile.DaysLeft);
                    }
                    else
                    {
                        // With no readable install date the method returns at once, skipping the
                        // session update below.
                        registryError = false;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse and date errors are written to the console only; the session check below
                // still runs.
                Console.WriteLine(ex.ToString());
            }



            // 864000000000 ticks is one day, since a tick is 100 ns. The session code and current
            // ticks are refreshed when none are stored yet, when the stored time is more than a
            // day from now, or when the clock went back.
            if (licenseLFile.GetUserNumber(5) == 0
                    || (ticks != 0 && Math.Abs(ticks - DateTime.Now.Ticks) > 864000000000L)
                    || licenseLFile.IsClockTurnedBack)
            {
                licenseLFile.SetUserNumber(5, licenseLFile.TCSessionCode);
                licenseLFile.SetUserString(6, DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
            }
            // Apart from mode "N", the result is always false, whichever of the steps above ran.
            return false;
        }

        /// <summary>
        /// Gets the date of installation
        /// </summary>
        /// <param name="dateInstalled"></param>
        /// <returns></returns>
        private bool GetInstallDate(out DateTime dateInstalled)
        {
            bool dateFound = false;
            // Callers get today's date whenever this method returns false, so they must check the
            // return value.
            dateInstalled = DateTime.Today;
            try
            {
                // Opens the subkey from LicenseDetails.RegistryEntry, which ValidateRegistration
                // must have set first.
                using (RegistryKey key = EasyDirect.Common.RegistryEntry.RegUtil.OpenRegistrySubKey(licenseDetailsInstance.RegistryEntry, true))
                {
                    if (key == null)
                    {
                        return false;
                    }
                    var valueNames = key.GetValueNames();
                    foreach (var valueName in valueNames)
                    {
                        var value = key.GetValue(valueName);
                        try
                        {
                            // Only the value named InstallInfo is used; if none exists, the loop
                            // ends with dateFound still false.
                            if (valueName == "InstallInfo")
                            {
                                // InstallInfo is read as an 8-digit number: digits 0–3 are the
                                // year, 4–5 the month and 6–7 the day.
                                int installDate = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                                bool isValid = ValidateInstallDate(installDate);
                                if (!isValid)
                                {
                                    Logger.LogInfo("Install Date validation failed" + installDate);
                                    return false;
                                }
                                string installDateRecordString = installDate.ToString(CultureInfo.InvariantCulture);

                                if (installDateRecordString.Length != 8)
                                {
                                    Logger.LogInfo("Install date string length not 8.");
                                    return false;
                                }

                                var dateFound1 = new DateTime(
                                    Convert.ToInt32(installDateRecordString.Substring(0, 4), CultureInfo.InvariantCulture),
                                    Convert.ToInt32(installDateRecordString.Substring(4, 2), CultureInfo.InvariantCulture),
                                    Convert.ToInt32(installDateRecordString.Substring(6, 2), CultureInfo.InvariantCulture),
                                    0, 0, 0);
                                dateInstalled = dateFound1;
                                dateFound = true;
                                // Stops at the first InstallInfo found.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed conversion or an impossible date ends the search with false
                            // instead of trying other values.
                            Logger.LogError("Error getting installation date:-", ex);
                            return false;
                        }
                    }
                    key.Close();
                    if (!dateFound)
                    {
                        Logger.LogInfo("Registry key not found");
                        return false;
                    }
                }

            }
            catch (UnauthorizedAccessException ue)
            {
                Logger.LogError("Registry access denied:-", ue);
                return false;
            }
            catch (IOException e)
            {
                Logger.LogError("Registry output:-", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats the datetime as a string according to the customer format
        /// specified.
        /// </summary>
        /// <param name="dateValue">The datetime value that has to be formatted</param>
        /// <param name="dateFormat">The formatting that should be applied</param>
        /// <returns>String representation of the date formatted as specified</returns>
        private string GetFormatedDateString(DateTime dateValue, string dateFormat)
        {
            // An empty result tells CheckRegistration to fall back to DateTime.ToString with the
            // same pattern.
            string result = string.Empty;
            try
            {
                // Only the first '.', '/' or '-' in the pattern is used as the separator; it is
                // later placed between the output parts.
                int foundIndex = dateFormat.IndexOfAny(new char[] { '.', '/', '-' });
                string seperatorChar = string.Empty;

                if (foundIndex != -1)
                {
                    seperatorChar = dateFormat[foundIndex].ToString(CultureInfo.InvariantCulture);
                }

                var dateSegments = dateFormat.Split(new string[] { seperatorChar }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < dateSegments.Length; i++)
                {
                    if (i > 0)
                    {
                        result += seperatorChar;
                    }
                    bool invalidFormatFound = false;

                    // Only the first letter of each segment counts and case is ignored, so "MM",
                    // "mm" and "M" all give the month; numbers are written without zero padding.
                    switch (dateSegments[i].ToUpperInvariant()[0])
                    {
                        case 'M':
                            // With the pattern "dd.MM.yyyy", day 5 of month 3 gives "5.3."
                            // followed by the year.
                            result += dateValue.Month.ToString();
                            break;
                        case 'D':
                            result += dateValue.Day.ToString();
                            break;
                        case 'Y':
                            result += dateValue.Year.ToString();
                            break;
                        // A segment starting with any other letter makes the whole pattern
                        // unusable.
                        default:
                            invalidFormatFound = true;
                            break;
                    }

                    if (invalidFormatFound)
                    {
                        // The partial output is discarded so that the caller's fallback runs.
                        result = string.Empty;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null pattern, among other errors, ends up here and returns an empty string.
                Console.WriteLine(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Validates the install date.
        /// </summary>
        /// <param name="integerInstallDate">The integer install date.</param>
        /// <returns></returns>
        private bool ValidateInstallDate(int integerInstallDate)
        {
            try
            {
                string installDateRecordString = integerInstallDate.ToString(CultureInfo.InvariantCulture);

                // The value must have exactly 8 digits in invariant culture; a 7-digit value fails
                // here.
                if (installDateRecordString.Length != 8)
                {
                    return false;
                }

                var installmonth = Convert.ToInt32(
                installDateRecordString.Substring(4, 2), CultureInfo.InvariantCulture);
                // For example, 20081399 is rejected here because its month is 13.
                if (installmonth < 1 || installmonth > 12)
                {
                    return false;
                }

                var installday = Convert.ToInt32(
                    installDateRecordString.Substring(6, 2), CultureInfo.InvariantCulture);
                // A day from 1 to 31 passes this check, but an impossible date such as day 31 of a
                // 30-day month makes the DateTime constructor throw, which the catch below turns
                // into false.
                if (installday < 1 || installday > 31)
                {
                    return false;
                }

                var dateInstallation = new DateTime(
                    Convert.ToInt32(installDateRecordString.Substring(0, 4), CultureInfo.InvariantCulture), installmonth, installday, 0, 0, 0);
                // Install years before 2008 are rejected.
                if (dateInstallation.Year < 2008)
                {
                    return false;
                }
            }
            catch (Exception )
            {
                return false;
            }
            return true;
        }

        #region IDisposable Implementation

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// if disposing equals true, the method has been called directly or indirectly by a
        /// user's code. Managed and unmanaged resources can be disposed.
        /// if disposing equals false, the method has been called by the runtime from inside
        /// the finalizer and you should not reference other objects. Only unmanaged
        /// resources can be disposed.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The LFile is disposed only on an explicit Dispose call and only the first time;
                // later calls do nothing.
                if (disposing && licenseLFile != null)
                {
                    licenseLFile.Dispose();
                }
            }
            // Set even when called with disposing false, so a later explicit Dispose will not
            // dispose the LFile.
            this.disposed = true;
        }

        #endregion
    }
}
