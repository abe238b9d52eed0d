namespace EasyDirectpH_Panel.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10." +
        "0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-us\\EasyDirectpHInstaller.msi")]
        public string EasyDirectInstallation {
            get {
                return ((string)(this["EasyDirectInstallation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3rdParty")]
        public string thirdPartyFolder {
            get {
                return ((string)(this["thirdPartyFolder"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("License.rtf")]
        public string licenseFileName {
            get {
                return ((string)(this["licenseFileName"]));
            }
            set {
                this["licenseFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{E8A0BCF4-2BCC-44ED-92FF-0A61DF23B817}")]
        public string EasyDirectProductCode {
            get {
                return ((string)(this["EasyDirectProductCode"]));
            }
            set {
                this["EasyDirectProductCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EasyDirect.UI.PH")]
        public string ApplicationProcessName {
            get {
                return ((string)(this["ApplicationProcessName"]));
            }
            set {
                this["ApplicationProcessName"] = value;
            }
        }
    }
}
