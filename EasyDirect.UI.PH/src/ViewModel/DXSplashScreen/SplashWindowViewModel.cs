/*
 * Supplies the splash window with the version string of the executing assembly and the release
 * flag from EasyDirectpHConfiguration. Both are read once in the constructor and exposed as
 * change-notifying properties, next to a close command.
 */
namespace EasyDirect.UI.PH.ViewModel.DXSplashScreen
{
    using System;
    using System.Reflection;
    using System.Windows.Input;

    using EasyDirect.UI.Common.Commands;
    using EasyDirect.UI.PH.Configuration;

    public class SplashWindowViewModel : EasyDirectPhViewModelBase
    {
        private RelayCommand splashWindowClosedCommand;
        private string version;
        private bool releaseVersion;


        public SplashWindowViewModel()
        {
            // The can-execute predicate always returns true, so the command is never disabled.
            this.splashWindowClosedCommand = new RelayCommand(this.ExecuteSplashWindowClosed, () => true);
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Writing the field directly raises no change notification, whereas Version goes
            // through its setter.
            this.releaseVersion = EasyDirectpHConfiguration.Instance.ReleaseVersion;
        }

        public ICommand SplashWindowClosedCommand
        {
            get
            {
                return this.splashWindowClosedCommand;
            }

            set
            {
                // A value that is not a RelayCommand, null included, is ignored and raises no
                // notification.
                if (value is RelayCommand cmd)
                {
                    this.splashWindowClosedCommand = cmd;
                    this.OnPropertyChanged("SplashWindowClosedCommand");
                }
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
                this.OnPropertyChanged("Version");
            }
        }

        public bool ReleaseVersion
        {
            get
            {
                return this.releaseVersion;
            }

            set
            {
                this.releaseVersion = value;
                this.OnPropertyChanged("ReleaseVersion");
            }
        }

        private void ExecuteSplashWindowClosed()
        {
        }
    }
}
