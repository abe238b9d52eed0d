namespace EasyDirectpH_Panel.Localization
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Resources.tt", "$Revision: 1 $")]
    public enum ResourceIdentifier
    {
        ///<text>EasyDirect Configuration</text>
        Resource0001 = 1,
        ///<text>To continue installation, you need to specify the admin user password.</text>
        Resource0010 = 10,
        ///<text>Default Admin User Password</text>
        Resource0011 = 11,
        ///<text>SPA COM 1</text>
        Resource0012 = 12,
        ///<text>SPA COM 2</text>
        Resource0013 = 13,
        ///<text>SPA COM 3</text>
        Resource0014 = 14,
        ///<text>SPA COM 4</text>
        Resource0015 = 15,
        ///<text>SPA COM 5</text>
        Resource0016 = 16,
        ///<text>SPA COM 6</text>
        Resource0017 = 17,
        ///<text>SPA COM 7</text>
        Resource0018 = 18,
        ///<text>SPA COM 8</text>
        Resource0019 = 19,
        ///<text>ErrorBrush</text>
        Resource0002 = 2,
        ///<text>SPA COM 9</text>
        Resource0020 = 20,
        ///<text>Final Check</text>
        Resource0021 = 21,
        ///<text>Installation completed successfully.</text>
        Resource0022 = 22,
        ///<text>EasyDirect installation completed successfully</text>
        Resource0023 = 23,
        ///<text>Upgrade completed successfully.</text>
        Resource0024 = 24,
        ///<text>EasyDirect upgrade completed successfully</text>
        Resource0025 = 25,
        ///<text>{0} is uninstalled sucessfully</text>
        Resource0026 = 26,
        ///<text>Installation failed. Click the Back button to go back to EasyDirect Configuration, change selections or retry install.</text>
        Resource0027 = 27,
        ///<text>Upgrade failed. Click the Back button to go back to EasyDirect Configuration, change selections or retry the upgrade.</text>
        Resource0028 = 28,
        ///<text>Maintenance failed to complete.  Click the Back button to go back to EasyDirect Configuration, change selections or retry the upgrade. </text>
        Resource0029 = 29,
        ///<text>Port number</text>
        Resource0003 = 3,
        ///<text>License Agreement</text>
        Resource0030 = 30,
        ///<text>Databases</text>
        Resource0031 = 31,
        ///<text>A new version of EasyDirectpH is detected.</text>
        Resource0032 = 32,
        ///<text>Progress</text>
        Resource0033 = 33,
        ///<text>Please give the permission to start upgrade now</text>
        Resource0034 = 34,
        ///<text>Settings</text>
        Resource0035 = 35,
        ///<text>Usage Data Collection</text>
        Resource0036 = 36,
        ///<text>Select Options</text>
        Resource0037 = 37,
        ///<text>Terms of use for NorsaRix EasyDirect</text>
        Resource0038 = 38,
        ///<text>Help</text>
        Resource0039 = 39,
        ///<text>DatabaseServerInstanceName</text>
        Resource0004 = 4,
        ///<text>NorsaRix AG</text>
        Resource0040 = 40,
        ///<text>Install a new SQL Server Instance</text>
        Resource0041 = 41,
        ///<text> Select an existing EasyDirect Instance to be upgraded</text>
        Resource0042 = 42,
        ///<text>Maintenance of existing EasyDirect Installation</text>
        Resource0043 = 43,
        ///<text>EasyDirect upgrading has been cancelled!</text>
        Resource0044 = 44,
        ///<text>EasyDirect maintenance has been cancelled!</text>
        Resource0045 = 45,
        ///<text>EasyDirect installation has been cancelled!</text>
        Resource0046 = 46,
        ///<text>Exit</text>
        Resource0047 = 47,
        ///<text>Select pH,D  sensor driver mode</text>
        Resource0048 = 48,
        ///<text>pH,D path</text>
        Resource0049 = 49,
        ///<text>SqlServerInstanceName</text>
        Resource0005 = 5,
        ///<text>Synerex Alnolor</text>
        Resource0050 = 50,
        ///<text>Select version of Windows</text>
        Resource0051 = 51,
        ///<text>Your server must do a new connection with Microsoft SQL Server</text>
        Resource0052 = 52,
        ///<text>1 different instance of Microsoft SQL Server has been detected.</text>
        Resource0053 = 53,
        ///<text>2 different instances of Microsoft SQL Server have been detected.</text>
        Resource0054 = 54,
        ///<text>3 different instances of Microsoft SQL Server have been detected.</text>
        Resource0055 = 55,
        ///<text>4 different instances of Microsoft SQL Server have been detected.</text>
        Resource0056 = 56,
        ///<text>5 different instances of Microsoft SQL Server have been detected.</text>
        Resource0057 = 57,
        ///<text>6 different instances of Microsoft SQL Server have been detected.</text>
        Resource0058 = 58,
        ///<text>Microsoft SQL Server - Select options</text>
        Resource0059 = 59,
        ///<text>DirectpH efficiency requires Windows 7 SP1 or Windows 10</text>
        Resource0006 = 6,
        ///<text>Please choose how to deploy Microsoft SQL Server EasyDirectpH.</text>
        Resource0060 = 60,
        ///<text>The procedure uses the external software Microsoft SQL Server.
        ///This approach saves physical installation time and saves disk space locally.
        ///The license is not included in the Total Cost of Ownership (TCO).
        ///Microsoft SQL Server can be also a newer version:
        ///Microsoft SQL Server 2016, Microsoft SQL Server 2017 and Microsoft SQL Server 2019.
        /// You can use EasyDirect as a maintenance of existing EasyDirect Installation.</text>
        Resource0061 = 61,
        ///<text>The procedure integrates Microsoft SQL Server Express in the setup.
        ///The license is included in the Total Cost of Ownership (TCO).
        ///You cannot share database usage with other programs. Technical Support is not included.</text>
        Resource0062 = 62,
        ///<text>Next</text>
        Resource0063 = 63,
        ///<text>Back</text>
        Resource0064 = 64,
        ///<text>Cancel</text>
        Resource0065 = 65,
        ///<text>Continue with your current NorsaRix license settings?</text>
        Resource0066 = 66,
        ///<text>Your License has expired or you are using a trial or demo version of EasyDirect. To renew your License or upgrade your EasyDirect product, please contact your local NorsaRix Support Center for licensing assistance.</text>
        Resource0067 = 67,
        ///<text>Skip Firewall configuration</text>
        Resource0068 = 68,
        ///<text>EasyDirect antivirus exceptions</text>
        Resource0069 = 69,
        ///<text>Install Synerex Alnolor SICS Driver</text>
        Resource0007 = 7,
        ///<text>Antivirus service is not running. Setup will skip the configuration of EasyDirect as exception</text>
        Resource0070 = 70,
        ///<text>Firewall service is not running. Setup will skip the configuration of EasyDirect as exception</text>
        Resource0071 = 71,
        ///<text>SQL Server 2016 SP2 or higher MS SQL 2017,2019 are not yet upgradable</text>
        Resource0072 = 72,
        ///<text>Please check the log file for more information</text>
        Resource0073 = 73,
        ///<text>Uninstalling {0} will automatically remove all associated hardware drivers</text>
        Resource0074 = 74,
        ///<text>Some services are running. Please wait for the services to complete</text>
        Resource0075 = 75,
        ///<text>Accelerate your work. Move to EasyDirectpH</text>
        Resource0076 = 76,
        ///<text>DirectpH requires EasyDirect</text>
        Resource0008 = 8,
        ///<text>Release Notes</text>
        Resource0009 = 9,
    }
}
