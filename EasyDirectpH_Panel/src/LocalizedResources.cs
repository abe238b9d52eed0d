using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace EasyDirectpH_Panel
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("LocalizedResources.tt", "$Revision: 1 $")]
    public sealed class LocalizedResources : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

		public string Resource0001
        {
            get { return resource0001; }
            set { resource0001 = value; OnPropertyChanged(); }
        }

		public string Resource0010
        {
            get { return resource0010; }
            set { resource0010 = value; OnPropertyChanged(); }
        }

		public string Resource0011
        {
            get { return resource0011; }
            set { resource0011 = value; OnPropertyChanged(); }
        }

		public string Resource0012
        {
            get { return resource0012; }
            set { resource0012 = value; OnPropertyChanged(); }
        }

		public string Resource0013
        {
            get { return resource0013; }
            set { resource0013 = value; OnPropertyChanged(); }
        }

		public string Resource0014
        {
            get { return resource0014; }
            set { resource0014 = value; OnPropertyChanged(); }
        }

		public string Resource0015
        {
            get { return resource0015; }
            set { resource0015 = value; OnPropertyChanged(); }
        }

		public string Resource0016
        {
            get { return resource0016; }
            set { resource0016 = value; OnPropertyChanged(); }
        }

		public string Resource0017
        {
            get { return resource0017; }
            set { resource0017 = value; OnPropertyChanged(); }
        }

		public string Resource0018
        {
            get { return resource0018; }
            set { resource0018 = value; OnPropertyChanged(); }
        }

		public string Resource0019
        {
            get { return resource0019; }
            set { resource0019 = value; OnPropertyChanged(); }
        }

		public string Resource0002
        {
            get { return resource0002; }
            set { resource0002 = value; OnPropertyChanged(); }
        }

		public string Resource0020
        {
            get { return resource0020; }
            set { resource0020 = value; OnPropertyChanged(); }
        }

		public string Resource0021
        {
            get { return resource0021; }
            set { resource0021 = value; OnPropertyChanged(); }
        }

		public string Resource0022
        {
            get { return resource0022; }
            set { resource0022 = value; OnPropertyChanged(); }
        }

		public string Resource0023
        {
            get { return resource0023; }
            set { resource0023 = value; OnPropertyChanged(); }
        }

		public string Resource0024
        {
            get { return resource0024; }
            set { resource0024 = value; OnPropertyChanged(); }
        }

		public string Resource0025
        {
            get { return resource0025; }
            set { resource0025 = value; OnPropertyChanged(); }
        }

		public string Resource0026
        {
            get { return resource0026; }
            set { resource0026 = value; OnPropertyChanged(); }
        }

		public string Resource0027
        {
            get { return resource0027; }
            set { resource0027 = value; OnPropertyChanged(); }
        }

		public string Resource0028
        {
            get { return resource0028; }
            set { resource0028 = value; OnPropertyChanged(); }
        }

		public string Resource0029
        {
            get { return resource0029; }
            set { resource0029 = value; OnPropertyChanged(); }
        }

		public string Resource0003
        {
            get { return resource0003; }
            set { resource0003 = value; OnPropertyChanged(); }
        }

		public string Resource0030
        {
            get { return resource0030; }
            set { resource0030 = value; OnPropertyChanged(); }
        }

		public string Resource0031
        {
            get { return resource0031; }
            set { resource0031 = value; OnPropertyChanged(); }
        }

		public string Resource0032
        {
            get { return resource0032; }
            set { resource0032 = value; OnPropertyChanged(); }
        }

		public string Resource0033
        {
            get { return resource0033; }
            set { resource0033 = value; OnPropertyChanged(); }
        }

		public string Resource0034
        {
            get { return resource0034; }
            set { resource0034 = value; OnPropertyChanged(); }
        }

		public string Resource0035
        {
            get { return resource0035; }
            set { resource0035 = value; OnPropertyChanged(); }
        }

		public string Resource0036
        {
            get { return resource0036; }
            set { resource0036 = value; OnPropertyChanged(); }
        }

		public string Resource0037
        {
            get { return resource0037; }
            set { resource0037 = value; OnPropertyChanged(); }
        }

		public string Resource0038
        {
            get { return resource0038; }
            set { resource0038 = value; OnPropertyChanged(); }
        }

		public string Resource0039
        {
            get { return resource0039; }
            set { resource0039 = value; OnPropertyChanged(); }
        }

		public string Resource0004
        {
            get { return resource0004; }
            set { resource0004 = value; OnPropertyChanged(); }
        }

		public string Resource0040
        {
            get { return resource0040; }
            set { resource0040 = value; OnPropertyChanged(); }
        }

		public string Resource0041
        {
            get { return resource0041; }
            set { resource0041 = value; OnPropertyChanged(); }
        }

		public string Resource0042
        {
            get { return resource0042; }
            set { resource0042 = value; OnPropertyChanged(); }
        }

		public string Resource0043
        {
            get { return resource0043; }
            set { resource0043 = value; OnPropertyChanged(); }
        }

		public string Resource0044
        {
            get { return resource0044; }
            set { resource0044 = value; OnPropertyChanged(); }
        }

		public string Resource0045
        {
            get { return resource0045; }
            set { resource0045 = value; OnPropertyChanged(); }
        }

		public string Resource0046
        {
            get { return resource0046; }
            set { resource0046 = value; OnPropertyChanged(); }
        }

		public string Resource0047
        {
            get { return resource0047; }
            set { resource0047 = value; OnPropertyChanged(); }
        }

		public string Resource0048
        {
            get { return resource0048; }
            set { resource0048 = value; OnPropertyChanged(); }
        }

		public string Resource0049
        {
            get { return resource0049; }
            set { resource0049 = value; OnPropertyChanged(); }
        }

		public string Resource0005
        {
            get { return resource0005; }
            set { resource0005 = value; OnPropertyChanged(); }
        }

		public string Resource0050
        {
            get { return resource0050; }
            set { resource0050 = value; OnPropertyChanged(); }
        }

		public string Resource0051
        {
            get { return resource0051; }
            set { resource0051 = value; OnPropertyChanged(); }
        }

		public string Resource0052
        {
            get { return resource0052; }
            set { resource0052 = value; OnPropertyChanged(); }
        }

		public string Resource0053
        {
            get { return resource0053; }
            set { resource0053 = value; OnPropertyChanged(); }
        }

		public string Resource0054
        {
            get { return resource0054; }
            set { resource0054 = value; OnPropertyChanged(); }
        }

		public string Resource0055
        {
            get { return resource0055; }
            set { resource0055 = value; OnPropertyChanged(); }
        }

		public string Resource0056
        {
            get { return resource0056; }
            set { resource0056 = value; OnPropertyChanged(); }
        }

		public string Resource0057
        {
            get { return resource0057; }
            set { resource0057 = value; OnPropertyChanged(); }
        }

		public string Resource0058
        {
            get { return resource0058; }
            set { resource0058 = value; OnPropertyChanged(); }
        }

		public string Resource0059
        {
            get { return resource0059; }
            set { resource0059 = value; OnPropertyChanged(); }
        }

		public string Resource0006
        {
            get { return resource0006; }
            set { resource0006 = value; OnPropertyChanged(); }
        }

		public string Resource0060
        {
            get { return resource0060; }
            set { resource0060 = value; OnPropertyChanged(); }
        }

		public string Resource0061
        {
            get { return resource0061; }
            set { resource0061 = value; OnPropertyChanged(); }
        }

		public string Resource0062
        {
            get { return resource0062; }
            set { resource0062 = value; OnPropertyChanged(); }
        }

		public string Resource0063
        {
            get { return resource0063; }
            set { resource0063 = value; OnPropertyChanged(); }
        }

		public string Resource0064
        {
            get { return resource0064; }
            set { resource0064 = value; OnPropertyChanged(); }
        }

		public string Resource0065
        {
            get { return resource0065; }
            set { resource0065 = value; OnPropertyChanged(); }
        }

		public string Resource0066
        {
            get { return resource0066; }
            set { resource0066 = value; OnPropertyChanged(); }
        }

		public string Resource0067
        {
            get { return resource0067; }
            set { resource0067 = value; OnPropertyChanged(); }
        }

		public string Resource0068
        {
            get { return resource0068; }
            set { resource0068 = value; OnPropertyChanged(); }
        }

		public string Resource0069
        {
            get { return resource0069; }
            set { resource0069 = value; OnPropertyChanged(); }
        }

		public string Resource0007
        {
            get { return resource0007; }
            set { resource0007 = value; OnPropertyChanged(); }
        }

		public string Resource0070
        {
            get { return resource0070; }
            set { resource0070 = value; OnPropertyChanged(); }
        }

		public string Resource0071
        {
            get { return resource0071; }
            set { resource0071 = value; OnPropertyChanged(); }
        }

		public string Resource0072
        {
            get { return resource0072; }
            set { resource0072 = value; OnPropertyChanged(); }
        }

		public string Resource0073
        {
            get { return resource0073; }
            set { resource0073 = value; OnPropertyChanged(); }
        }

		public string Resource0074
        {
            get { return resource0074; }
            set { resource0074 = value; OnPropertyChanged(); }
        }

		public string Resource0075
        {
            get { return resource0075; }
            set { resource0075 = value; OnPropertyChanged(); }
        }

		public string Resource0076
        {
            get { return resource0076; }
            set { resource0076 = value; OnPropertyChanged(); }
        }

		public string Resource0008
        {
            get { return resource0008; }
            set { resource0008 = value; OnPropertyChanged(); }
        }

		public string Resource0009
        {
            get { return resource0009; }
            set { resource0009 = value; OnPropertyChanged(); }
        }
                
        private string resource0001 = "EasyDirect™ pH";
        private string resource0010 = "Installing SQLServer";
        private string resource0011 = "Installing EasyDirect™ pH";
        private string resource0012 = "Removing EasyDirect™ pH";
        private string resource0013 = "EasyDirect™ pH installed successfully";
        private string resource0014 = "EasyDirect™ pH removed successfully";
        private string resource0015 = "EasyDirect™ pH removed successfully";
        private string resource0016 = "EasyDirect™ pH installation failed";
        private string resource0017 = "EasyDirect™ pH remove failed";
        private string resource0018 = "EasyDirect™ pH installation cancelled";
        private string resource0019 = "Welcome to EasyDirect™ pH setup (Maintenance)";
        private string resource0002 = "Cancel";
        private string resource0020 = "Remove";
        private string resource0021 = "Are you sure you want to cancel EasyDirect™ pH Setup?";
        private string resource0022 = "Select the directory where you need to install EasyDirect™ pH";
        private string resource0023 = "Loading ...";
        private string resource0024 = "Database  Operation";
        private string resource0025 = "Install SQL Server";
        private string resource0026 = "Create Database";
        private string resource0027 = "Use existing SQL Server";
        private string resource0028 = "Use existing Database";
        private string resource0029 = "Delete existing Database";
        private string resource0003 = "Back";
        private string resource0030 = "There seems to be low disk space in the drive you have chosen for installing EasyDirect™ pH. Do you want to still proceed with the installation?";
        private string resource0031 = "There seems to be low disk space for installing sql server. Do you want to still proceed with the installation?";
        private string resource0032 = "Resume";
        private string resource0033 = "Pause";
        private string resource0034 = "en-us";
        private string resource0035 = "Installation";
        private string resource0036 = "The installation program successfully completed the required operations.";
        private string resource0037 = "User cancelled operation.";
        private string resource0038 = "The installation could not complete the operation successfully. Please refer log file for more information.";
        private string resource0039 = "The installation wizard will guide you through next steps.";
        private string resource0004 = "Next";
        private string resource0040 = "Please carefully read the End-User License Agreement";
        private string resource0041 = "I accept the terms in the License Agreement";
        private string resource0042 = "Print";
        private string resource0043 = "Installation Path";
        private string resource0044 = "The installation wizard will remove EasyDirect™ pH.";
        private string resource0045 = "Delete Database";
        private string resource0046 = "View installation log";
        private string resource0047 = "EasyDirect™ pH is being installed.";
        private string resource0048 = "EasyDirect™ pH is being removed.";
        private string resource0049 = "OK";
        private string resource0005 = "Finish";
        private string resource0050 = "Yes";
        private string resource0051 = "No";
        private string resource0052 = "Cancel";
        private string resource0053 = "Previous Version of EasyDirect™ pH is detected";
        private string resource0054 = "Installation file couldn't be found at:";
        private string resource0055 = "Unable to continue. Ensure all pre-requisites are properly installed or EasyDirect™ pH is not running.";
        private string resource0056 = "Administrator rights are required to modify the product. Enable UAC or login as administrator and try again.";
        private string resource0057 = "Unable to verify the user.Enable UAC or login as administrator and try again.";
        private string resource0058 = "Yes, restart PC after finishing this installer";
        private string resource0059 = "No, restart PC later";
        private string resource0006 = "Welcome to EasyDirect™ pH Setup";
        private string resource0060 = "Upgrading EasyDirect™ pH";
        private string resource0061 = "Upgrade";
        private string resource0062 = "Previous version detected. Click Upgrade to update EasyDirect™ pH from V{0} to V{1}.";
        private string resource0063 = "Update existing database";
        private string resource0064 = "The selected path does not have sufficient privileges or path is too long. Please choose a valid path.";
        private string resource0065 = "Upgrading SQLServer";
        private string resource0066 = "Driver Operation";
        private string resource0067 = "Install Fabrikam Generic USB Serial Port";
        private string resource0068 = "No operation required";
        private string resource0069 = "EasyDirect™ pH is not compatible with the SQL Server version already installed on your computer. For this reason, you must download and install the Microsoft® SQL Server® 2012 Service Pack 4 (SP4) 64-Bit available <a href='https://www.microsoft.com/en-us/download/details.aspx?id=56040'>here</a>.";
        private string resource0007 = "End-User License Agreement";
        private string resource0070 = "Upgrading SQLServer";
        private string resource0071 = "Upgrade existing SQL Server";
        private string resource0072 = "Unable to continue. Please make sure that EasyDirect™ pH is not running.";
        private string resource0073 = "EasyDirect™ pH is being upgraded.";
        private string resource0074 = "Fabrikam USB driver needs to be updated. Unplug any pH instruments connected to this PC before proceeding. Re-connect the instrument after installation. If EasyDirect™ pH did not automatically detect the device, try to connect manually by pressing the Connect button in the EasyDirect™ pH application and choosing the appropriate COM port of the instrument.";
        private string resource0075 = "Note: You should restart the machine and run the setup again after the SQL server 2012 SP4 is installed.";
        private string resource0076 = "EasyDirect™ pH is not compatible with the SQL Server version already installed on your computer. For this reason, you must download and install the Microsoft® SQL Server® 2022 available <a href='https://www.microsoft.com/en-us/download/details.aspx?id=104781'>here.</a>";
        private string resource0008 = "Confirm installation settings";
        private string resource0009 = "Install";
        
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
