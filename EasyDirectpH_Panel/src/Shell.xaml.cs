using System;
using System.Windows;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Localization;
using Microsoft.Deployment.WindowsInstaller;
using Prism.Events;
using Prism.Modularity;

namespace EasyDirectpH_Panel
{
    /// <summary>
    /// The wizard window: header, page and navigation regions. It loads the installation module when shown,
    /// replaces the splash text by the wizard, answers the installation's questions and closes on cancel.
    /// </summary>
    public partial class Shell : Window
    {
        public Shell(IEventAggregator eventAggregator, IModuleManager moduleManager)
        {
            InitializeComponent();
            eventAggregator.GetEvent<HideSplashEvent>().Subscribe(e =>
            {
                this.splash.Visibility = Visibility.Collapsed;
                this.wizard.Visibility = Visibility.Visible;
            }, ThreadOption.UIThread);
            eventAggregator.GetEvent<CancelEvent>().Subscribe(e => Application.Current.Shutdown(), ThreadOption.UIThread);
            eventAggregator.GetEvent<UserInputRequested>().Subscribe(this.OnUserInputRequested);
            this.Loaded += (s, e) => moduleManager.LoadModule("Installation");
        }

        /// <summary>
        /// Shows the message on the UI thread and sets the answer before Publish returns.
        /// </summary>
        private void OnUserInputRequested(UserInputRequestedEventArgs request)
        {
            this.Dispatcher.Invoke(() =>
            {
                var button = request.Buttons == MessageButtons.OKCancel || request.Buttons == MessageButtons.YesNo || request.Buttons == MessageButtons.YesNoCancel
                    ? (MessageBoxButton)request.Buttons
                    : MessageBoxButton.OK;
                var defaultResult = request.DefaultButton == MessageDefaultButton.Button2 && button == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.None;
                request.Result = (MessageResult)EasyDirectMessageBox.Show(this, request.Message, LocalizationService.Instance.Resources.Resource0001,
                    button, (MessageBoxImage)request.Icon, defaultResult);
            });
        }
    }
}
