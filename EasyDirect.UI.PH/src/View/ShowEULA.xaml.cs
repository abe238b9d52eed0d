/*
 * Window that shows a license document. After InitializeComponent creates RichDocumentControl, the
 * constructor loads License.rtf from the configured help folder into that control as RTF. It then
 * sets the window title from a localized resource string.
 */
using System.Diagnostics.CodeAnalysis;
using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit;
using EasyDirect.UI.CyreNia.Localization;
using ConfigurationHelper = EasyDirect.Common.Configuration.ConfigurationHelper;

namespace EasyDirect.UI.PH.View
{
    /// <summary> 
    /// Interaction logic for ShowEULA.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ShowEULA : DXWindow
    {
        #region Constructor

        public ShowEULA()
        {
            InitializeComponent();
            string strRichDocumentControl = ConfigurationHelper.HelpFolder + "\\License.rtf";
            RichDocumentControl.LoadDocument(strRichDocumentControl, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
            Title = LocalizationService.Instance.Resources.Resource0347;
        }

        #endregion
    }
}
