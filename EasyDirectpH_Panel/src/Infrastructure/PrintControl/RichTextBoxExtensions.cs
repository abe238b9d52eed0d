/*
 * Adds a Print extension to the WinForms RichTextBox that creates a new RichTextBoxPrintHelper per
 * call and prints through the given PrintDocument.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace EasyDirectpH_Panel.Infrastructure.PrintControl
{
    public static class RichTextBoxExtensions
    {
        public static void Print(this RichTextBox control, PrintDocument printDoc)
        {
            var printHelper = new RichTextBoxPrintHelper(control);
            printHelper.PrintRtf(printDoc);
        }
    }
}
