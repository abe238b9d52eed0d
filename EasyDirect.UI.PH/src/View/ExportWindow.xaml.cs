/*
 * Blocks typed characters that are invalid in file names from entering the export window's text
 * box.
 */
using System.IO;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace EasyDirect.UI.PH.View
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ExportWindow : DXWindow
    {
        public ExportWindow()
        {
            InitializeComponent();
        }

        private void TextEdit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var invalidFileNameChars = new string(Path.GetInvalidFileNameChars());
            // Contains checks whether e.Text appears as a substring of the invalid set, so a
            // single invalid character such as '|' is rejected by marking the event handled.
            if (invalidFileNameChars.Contains(e.Text))
                e.Handled = true;
        }
    }
}
