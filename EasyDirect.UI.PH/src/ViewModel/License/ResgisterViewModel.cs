/*
 * Backs the modal registration dialog, where the user unlocks the application either with a
 * license key or with a key entered against the shown LRI value. The constructor reads the C:
 * volume serial through WMI for display, keeps the passed license details and wires the commands.
 * Each key field's setter re-evaluates its command's can-execute check, so a register button is
 * enabled only while its field is non-empty. On execute, the matching validator decodes the key
 * and compares it with fixed codes or with the current license details. On success the licensing
 * module registers the application, a confirmation is shown and DialogResult becomes true;
 * otherwise an error box is shown.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Windows;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.Licensing;
using PRIRONOR.LabX.LicenseKey;
using PRIRONOR.SWF.Licensing;
using SacDecoder = PRIRONOR.SWF.Licensing.SacDecoder;

namespace EasyDirect.UI.PH.ViewModel.License
{
    /// <summary>
    /// Logic for resgistration view
    /// </summary>
    public class ResgisterViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        #region private members

        private readonly ILicensingModule licensingModule;
        private readonly IDialogService dialogService;
        private bool? dialogResult;
        private string computerHardwareNumber;
        private string enteredKey;
        /// <summary>
        /// Starts as CurrentLicenseDetails.LRIKey and is what the copy command puts on the
        /// clipboard.
        /// </summary>
        private string lriKey;
        private string lrienteredKey;
        #endregion

        #region ctor
        public ResgisterViewModel(ILicensingModule licensingModule, IDialogService dialogService, LicenseDetails licensingDetails)
        {
            // All three dependencies are checked before any field is assigned, so a null argument
            // raises EasyDirectException and no half-built instance escapes.
            ContractChecks.Requires<EasyDirectException>(licensingModule != null, "licensingModule is null");
            ContractChecks.Requires<EasyDirectException>(dialogService != null, "dialogService is null");
            ContractChecks.Requires<EasyDirectException>(licensingDetails != null, "licensingDetails is null");
            this.licensingModule = licensingModule;
            this.dialogService = dialogService;
            // Runs a WMI query synchronously in the constructor; on failure it yields an empty
            // string rather than throwing.
            ComputerHardwareNumber = GenerateSerialNumber();
            
            CloseCommand = new RelayCommand(() => {
                DialogResult = true;
            });
            WindowLoadedCommand = new RelayCommand<object>(WindowLoadedCommandExecute);
            // The commands must exist before anything sets EnteredKey or LRIEnteredKey, because
            // those setters call RaiseCanExecuteChanged on them.
            RegisterCommand = new RelayCommand(RegisterCommandExecute, CanExecuteRegisterCommand);
            LRIRegisterCommand = new RelayCommand(LRIRegisterCommandExecute, CanExecuteLRIRegisterCommand);
            CopyLRICommand = new RelayCommand(CopyLRICommandExecute);
            
            // Must be assigned before the next line, which reads the LRI key out of it.
            CurrentLicenseDetails = licensingDetails;
            lriKey = CurrentLicenseDetails.LRIKey;
        }

        #endregion
        #region commands
        /// <summary>
        /// Gets the window loaded command.
        /// </summary>
        /// <value>
        /// The window loaded command.
        /// </value>
        public RelayCommand<object> WindowLoadedCommand { get; private set; }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// Gets the register command.
        /// </summary>
        /// <value>
        /// The register command.
        /// </value>
        public RelayCommand RegisterCommand { get; private set; }
        
        /// <summary>
        /// Gets the LRI register command.
        /// </summary>
        /// <value>
        /// The LRI register command.
        /// </value>
        public RelayCommand LRIRegisterCommand { get; private set; }
        
        /// <summary>
        /// Gets the copy LRI command.
        /// </summary>
        /// <value>
        /// The copy LRI command.
        /// </value>
        public RelayCommand CopyLRICommand { get; private set; }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the dialog result.
        /// </summary>
        /// <value>The dialog result.</value>
        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }
            private set
            {
                // Both CloseCommand and a successful registration set this to true, and the change
                // notification is what tells the binding view about it.
                dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }
        
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string ComputerHardwareNumber
        {
            get { return computerHardwareNumber; }
            set
            {
                computerHardwareNumber = value;
                OnPropertyChanged("ComputerHardwareNumber");
            }
        }
        
        /// <summary>
        /// Gets or sets the entered key.
        /// </summary>
        /// <value>The entered key.</value>
        public string EnteredKey
        {
            get { return enteredKey; }
            set
            {
                enteredKey = value;
                OnPropertyChanged("EnteredKey");
                // Re-queries CanExecuteRegisterCommand so the register button follows the text as
                // it is typed or cleared.
                RegisterCommand.RaiseCanExecuteChanged();
            }
        }
        
        /// <summary>
        /// Gets or sets the LRI key.
        /// </summary>
        /// <value>The LRI key.</value>
        public string LRIKey
        {
            get { return lriKey; }
            set
            {
                lriKey = value;
                OnPropertyChanged("LRIKey");
            }
        }
        
        /// <summary>
        /// Gets or sets the entered LRI key.
        /// </summary>
        /// <value>The entered LRI key.</value>
        public string LRIEnteredKey
        {
            get { return lrienteredKey; }
            set
            {
                lrienteredKey = value;
                OnPropertyChanged("LRIEnteredKey");
                // Same as for EnteredKey, but for the LRI register button.
                LRIRegisterCommand.RaiseCanExecuteChanged();
            }
        }
        
        public LicenseDetails CurrentLicenseDetails { get; private set; }
        #endregion

        #region command executes

        private void WindowLoadedCommandExecute(object obj)
        {
            // Raised again once the window has loaded so both buttons are evaluated against the
            // current field values after binding.
            RegisterCommand.RaiseCanExecuteChanged();
            LRIRegisterCommand.RaiseCanExecuteChanged();
        }

        private void RegisterCommandExecute()
        {
            if(ValidateKey())
            {
                // The validated key is not handed over; RegisterApplication is called with no
                // arguments once ValidateKey passes.
                licensingModule.RegisterApplication();
                dialogService.ShowMessageBox(this, Resources.Resource0271, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                DialogResult = true;
            }
            else
            {
                dialogService.ShowMessageBox(this, Resources.Resource0264, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
            }
        }
        
        /// <summary>
        /// Mirrors RegisterCommandExecute, using the same success and error messages but the LRI
        /// key validator.
        /// </summary>
        private void LRIRegisterCommandExecute()
        {
            if(ValidateEShopKey())
            {
                licensingModule.RegisterApplication();
                dialogService.ShowMessageBox(this, Resources.Resource0271, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                DialogResult = true;
            }
            else
            {
                dialogService.ShowMessageBox(this, Resources.Resource0264, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
            }
        }

        private void CopyLRICommandExecute()
        {
        
            // If LRIKey is null, Clipboard.SetText throws an ArgumentNullException.
            Clipboard.SetText(LRIKey);
        }
        
        private bool ValidateEShopKey()
        {
            // Checks run in a fixed order: edition, version, level, product id, hardware id and
            // finally IsValid. The first mismatch with CurrentLicenseDetails returns false, and
            // IsValid is reached only when every field matches.
            SacDecoder sacLicense = new SacDecoder(LRIEnteredKey);
            
            var edition = sacLicense.ProductEdition;
            if (edition != CurrentLicenseDetails.ProductEdition)
            {
                return false;
            }
            var version = sacLicense.ProductVersion;
            if (version != CurrentLicenseDetails.ProductVersion)
            {
                return false;
            }
           
            var plevel = sacLicense.ProductLevel;
            if (plevel != CurrentLicenseDetails.ProductLevel)
            {
                return false;
            }
           
            var productid = sacLicense.ProductId;
            if (productid != CurrentLicenseDetails.ProductID)
            {
                return false;
            }
            var hardwareId = sacLicense.HardwareId;
            if (hardwareId != CurrentLicenseDetails.HardwareID)
            {
                return false;
            }
            if (!sacLicense.IsValid)
            {
                return false;
            }
            return true;
        }
        
        private bool ValidateKey()
        {
            // The decoder needs both the key and the configuration file path set before any Get
            // call.
            LXLicenseKeyDecoder decoder = new LXLicenseKeyDecoder();
            decoder.SetKey(EnteredKey);
            // A leading backslash makes GetFullPath resolve against the root of the current drive,
            // not the application folder.
            decoder.SetConfigurationFilePath(Path.GetFullPath("\\Data\\License.EasyDirect.xml"));
            // Any license type code other than 1 is rejected before the instrument check runs.
            if(decoder.GetLicenseTypeCode() != 1)
            {
                return false;
            }
            // valid for instrument
            if(decoder.GetModuleInstrumentTypeCode() == 2)
            {
                // product level
                int demo = decoder.GetProductLevelCode();
                // product type
                ProductType productType = GetLicenseTypeByCode(decoder.GetProductVersionTypeCode());
                int version = decoder.GetVersionCode();
                
                // Every condition is AND-ed into one flag. For example, a valid key whose
                // version-type code is 4 maps to Unknown and is rejected, as is one whose product
                // code is not 6.
                bool ska = decoder.IsValidKey();
                ska &= demo == 1;
                ska &= productType != ProductType.Unknown;
                ska &= decoder.GetProductCode() == 6;
                if (!ska)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        
        private ProductType GetLicenseTypeByCode(int code)
        {
            // Only codes 1, 2, 3 and 5 are mapped. Every other code, including 4 and 6, returns
            // Unknown, which ValidateKey treats as a rejection.
            switch(code)
            {
                case 1 :
                    return ProductType.Demo;
                case 2 :
                    return ProductType.Full;
                case 3 :
                    return ProductType.Update;
                case 5:
                    return ProductType.NotForSale;
            }
            return ProductType.Unknown;
        }

        /// <summary>
        /// The numeric values equal the codes matched in GetLicenseTypeByCode, but that switch is
        /// what decides the mapping, not these values.
        /// </summary>
        private enum ProductType
        {
            Demo = 1,
            Full = 2,
            Update = 3,
            SideGrade = 4,
            NotForSale = 5,
            Unknown = 6,
        }

        #endregion
        #region can execute commands
        /// <summary>
        /// Determines whether [can execute register command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified obj, otherwise <c>false</c>.
        /// </returns>
        private bool CanExecuteRegisterCommand()
        {
            // Only checks that the field is non-empty; whether the key is correct is decided in
            // RegisterCommandExecute.
            return !string.IsNullOrEmpty(enteredKey);
        }
        
        /// <summary>
        /// Determines whether [can execute register command].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified obj, otherwise <c>false</c>.
        /// </returns>
        private bool CanExecuteLRIRegisterCommand()
        {
            // Like CanExecuteRegisterCommand, this reads the backing field, so it relies on the
            // LRIEnteredKey setter to raise the change.
            return !string.IsNullOrEmpty(lrienteredKey);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Gets new Serial Number.
        /// </summary>
        /// <returns></returns>
        private string GenerateSerialNumber()
        {
            // Stays empty if no instance has DeviceID "C:" or if the query throws.
            var volumeSerialNumber = string.Empty;
            try
            {
                var driveCollection = new ManagementClass("Win32_LogicalDisk");
                foreach (ManagementObject queryObj in driveCollection.GetInstances())
                {
                    // Only the C: logical disk is used, and the loop stops at the first match.
                    if (queryObj["deviceid"].ToString() == "C:")
                    {
                        var serialNumber = queryObj["VolumeSerialNumber"].ToString();
                        // WMI reports the serial as hexadecimal text, which is converted to a
                        // decimal string, for example "1A2B3C4D" becomes 439041101. Text that is
                        // not valid hex, or a null property, throws into the catch below.
                        volumeSerialNumber = Convert.ToUInt32(serialNumber, 16).ToString(CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so construction still completes and the dialog
                // shows an empty hardware number.
                Logger.LogError(ex);
            }
            return volumeSerialNumber;
        }
        #endregion
    }
}
