/*
 * Code-behind for a WPF control that hosts a WinForms RichTextBox showing the license file and
 * opens clicked links. The file path comes from Helpers.GetLicenseFileFullPath, which joins the
 * current directory with Settings.Default.licenseFileName.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Diagnostics;
using EasyDirectpH_Panel.Infrastructure.Helpers;
using EasyDirectpH_Panel.Properties;

namespace EasyDirectpH_Panel.Infrastructure.PrintControl
{
    /// <summary>
    /// Interaction logic for RichTextControl.xaml
    /// </summary>
    public partial class RichTextControl : System.Windows.Controls.UserControl
    {
        public RichTextControl() {
            // InitializeComponent must run first so that winformhost and its RichTextBox child
            // exist before the file is loaded.
            InitializeComponent();
            (winformhost.Child as System.Windows.Forms.RichTextBox).LoadFile(Helpers.Helpers.GetLicenseFileFullPath(Settings.Default.licenseFileName));
        }

        private void WinRichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (e.LinkText.StartsWith("http") || e.LinkText.StartsWith("https")) { 
            
                Process.Start(e.LinkText); 
            } 
            else 
            { 
                Process.Start("https://" + e.LinkText); 
            }
        }
    }
}
