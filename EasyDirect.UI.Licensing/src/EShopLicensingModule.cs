using System;
using Microsoft.Win32;
using System.Globalization;
using System.Linq;

using EasyDirect.Common.Logging;
using EasyDirect.UI.HardwareIDGenerator;
using EasyDirect.UI.Licensing.EventArguments;

namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// EShopLicensingModule inherits from ILicensingModule,  module provides the entry point for all 
    /// Licensing happens in the EShop.
    /// </summary>
    public class EShopLicensingModule : ILicensingModule
    {
         /// <summary>
        /// Get or sets the caller.
        /// </summary>
        /// <value>
        /// The caller.
        /// </value>
        public CallingClientIdentity Caller { get; set; }

        private readonly LicenseDetails licenseDetailsInstance = new LicenseDetails();

        /// <summary>
        /// Generates the hardware id of this machine.
        /// </summary>
        private void InitProtection()
        {
            var hardwareIdValue = new HardwareIDGenerator.HardwareIDGenerator();
            var hardwareidString = hardwareIdValue.GenerateHardwareID();
        }

        /// <summary>
        /// Generic Event Handler for event
        /// </summary>
        public event EventHandler<LicensingEvtArgs> LicenseStateChangedEvent;

        /// <summary>
        /// On Expired
        /// </summary>
        private  void OnExpired()
        {
            Logger.LogInfo("License file fired expired event.");
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Expired;
            NotifyLicenseStateChanged(licenseDetailsInstance);         
        }
        
        /// <summary>
        /// Notify state change
        /// </summary>
        /// <param name="licenseStateValue"></param>
        private void NotifyLicenseStateChanged(LicenseDetails licenseStateValue)
        {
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
            var ar = (System.Runtime.Remoting.Messaging.AsyncResult)iar;
            var invokedMethod = (EventHandler<TEventArgs>)ar.AsyncDelegate;

            try
            {
                invokedMethod.EndInvoke(iar);
            }
            catch (Exception  ex)
            {
                Console.WriteLine( ex.ToString());
            }
        }

        /// <summary>
        /// ValidateRegistration
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="password"></param>
        /// <param name="registryEntry"></param>
        /// <returns></returns>
        public LicenseDetails ValidateRegistration(
            string realFileName,
            string tempFileName,
            string password,
            string registryEntry)
        {  
            return licenseDetailsInstance;            
        }

        /// <summary>
        /// Register the application
        /// </summary>
        public void RegisterApplication()
        {
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;
            NotifyLicenseStateChanged(licenseDetailsInstance);
        }

        /// <summary>
        /// Checks the registration.
        /// </summary>
        /// <returns></returns>
        private bool CheckRegistration()
        {
            return true;
        }

        /// <summary>
        /// Gets the date of installation
        /// </summary>
        /// <param name="dateInstalled"></param>
        /// <returns></returns>
        private bool GetInstallDate(out DateTime dateInstalled)
        {
            bool dateFound = false;
            dateInstalled = DateTime.Today;
            try
            {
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
                            if (valueName == "InstallInfo")
                            {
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
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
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
            catch (System.IO.IOException e)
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
            string result = string.Empty;
            try
            {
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

                    switch (dateSegments[i].ToUpperInvariant()[0])
                    {
                        case 'M':
                            result += dateValue.Month.ToString();
                            break;
                        case 'D':
                            result += dateValue.Day.ToString();
                            break;
                        case 'Y':
                            result += dateValue.Year.ToString();
                            break;
                        default:
                            invalidFormatFound = true;
                            break;
                    }

                    if (invalidFormatFound)
                    {
                        result = string.Empty;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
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

                if (installDateRecordString.Length != 8)
                {
                    return false;
                }

                var installmonth = Convert.ToInt32(
                installDateRecordString.Substring(4, 2), CultureInfo.InvariantCulture);
                if (installmonth < 1 || installmonth > 12)
                {
                    return false;
                }

                var installday = Convert.ToInt32(
                    installDateRecordString.Substring(6, 2), CultureInfo.InvariantCulture);
                if (installday < 1 || installday > 31)
                {
                    return false;
                }

                var dateInstallation = new DateTime(
                    Convert.ToInt32(installDateRecordString.Substring(0, 4), CultureInfo.InvariantCulture), installmonth, installday, 0, 0, 0);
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
            }
            this.disposed = true;
        }

        #endregion
    }
}
