/*
 * Code-behind for a DevExpress window whose text editor rejects typed characters that file names
 * may not contain.
 */
using DevExpress.Xpf.Core;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace EasyDirect.UI.PH.View.AutoExport
{
    /// <summary>
    /// Interaction logic for AutoExportConfigWindow.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class AutoExportConfigWindow : DXWindow
    {
        #region Constructor

        public AutoExportConfigWindow()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Control Event handlers

        private void TextEdit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var invalidChars = new string(Path.GetInvalidFileNameChars());

            // A substring test, so one invalid character such as '/' matches; marking the event
            // handled keeps it out of the editor.
            if (invalidChars.Contains(e.Text))
            {
                e.Handled = true;
            }
        }
        #endregion
    }
}
