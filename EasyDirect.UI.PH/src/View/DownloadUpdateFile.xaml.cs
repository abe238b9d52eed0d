/*
 * Shows a download window whose title-bar close button is hidden and disabled, so the window
 * closes only in response to a string message sent on the default WeakReferenceMessenger. The
 * close itself runs on the UI thread through the dispatcher helper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using EasyDirect.UI.Common.Helper;

namespace EasyDirect.UI.PH.View
{
    /// <summary>
    /// Interaction logic for DownloadUpdateFile.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DownloadUpdateFile : DXWindow
    {
        public DownloadUpdateFile()
        {
            InitializeComponent();
            // String messages sent on the default channel reach this recipient, and CloseWindow
            // ignores every value except one.
            WeakReferenceMessenger.Default.Register<string>(this, (r, w) => { CloseWindow(w); });
            this.Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var closeButton = (Button)LayoutHelper.FindElementByName(this, ButtonParts.PART_Close.ToString());           
            // The button is made invisible and unclickable instead of being removed, which leaves
            // the title-bar layout unchanged.
            closeButton.IsHitTestVisible = false; //disable the button clicking
            closeButton.Opacity = 0; //remove the button display
        }

        private void CloseWindow(string message)
        {
            // The comparison ignores case; when the window owns other windows, only those are
            // closed and this window itself stays open.
            if (message.Equals("CloseDownloadUpdateFileWindow", StringComparison.OrdinalIgnoreCase))
                Ioc.Default.GetService<IDispatcherHelper>().CheckBeginInvokeOnUI(() =>
                {
                    if (OwnedWindows.Count > 0)
                        foreach (Window window in OwnedWindows)
                            window.Close();
                    else
                        Close(); // call the close event
                });
        }
    }
}
