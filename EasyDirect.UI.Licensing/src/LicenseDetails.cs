using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// LicenseDetails is a class holds the license information
    /// </summary>
    public class LicenseDetails : INotifyPropertyChanged
    {
        private LicenseState currentLicenseState;
        private int numberOfDaysRemaining;
        private string tempFile;
        private string realFile;
        private string password;
        private string registryEntry;
        private string hardwareid;
        private string lriKey;
        private static int productEdition = 2;
        private static int productversion = 1;
        private static int productlevel = 1;
        private static int productid = 6;

        public string HardwareID
        {
            get { return hardwareid; }
            set
            {
                hardwareid = value;
                OnPropertyChanged("HardwareID");
            }
        }

        public int ProductEdition
        {
            get { return productEdition; }
        }       

        public int ProductVersion
        {        
            get { return productversion; }
        }

        public int ProductLevel
        {           
            get { return productlevel; }
        }

        public int ProductID
        {           
            get { return productid; }
        }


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
        /// Provides the access to the registry entry for eshop
        /// </summary>
        public string RegistryEntry
        {
            get { return this.registryEntry; }
            set { this.registryEntry = value; }
        }

        /// <summary>
        /// Gets or sets the current license state.
        /// </summary>
        /// <value>The current license state.</value>
        public LicenseState CurrentLicenseState
        {
            get { return this.currentLicenseState; }
            set
            {
                currentLicenseState = value;
                OnPropertyChanged("CurrentLicenseState");
            }
        }

        /// <summary>
        /// Gets or sets the number of days remaining.
        /// </summary>
        /// <value>The number of days remaining.</value>
        public int NumberOfDaysRemaining
        {
            get { return numberOfDaysRemaining; }
            set
            {
                this.numberOfDaysRemaining = value;
                OnPropertyChanged("NumberOfDaysRemaining");
            }
        }
        public string TempFile
        {
            get { return tempFile; }
            set
            {
                tempFile = value;
                OnPropertyChanged("TempFile");
            }
        }
        public string RealFile
        {
            get { return realFile; }
            set
            {
                realFile = value;
                OnPropertyChanged("RealFile");
            }
        }
        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// PropertyChanged event that is fired when any property of the license details is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property change event will be fired once any of the properties change.
        /// </summary>
        /// <param name="propertyName">
        /// Property name of the changed property which sent notification.
        /// </param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
