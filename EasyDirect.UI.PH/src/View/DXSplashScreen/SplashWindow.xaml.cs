/*
 * Splash window that implements the DevExpress ISplashScreen interface, so whatever shows it can
 * close it through CloseSplashScreen; holding the left mouse button on the window lets the user
 * drag it around the screen.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace EasyDirect.UI.PH.View.DXSplashScreen
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SplashWindow : Window, ISplashScreen
    {
        #region Constructor

        public SplashWindow()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region ImplementInterface

        public void CloseSplashScreen()
        {
            this.Close();
        }

        /// <summary>
        /// DragMove only works while the left mouse button is held down; otherwise WPF throws
        /// InvalidOperationException. Running it from a left-button-down handler keeps that
        /// condition true.
        /// </summary>
        private void OnWindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        public void Progress(double value)
        {
        }

        public void SetProgressState(bool isindeterminate)
        {
        }

        #endregion ImplementInterface
    }
}
