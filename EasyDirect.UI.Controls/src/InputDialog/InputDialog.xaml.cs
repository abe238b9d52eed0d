/*
 * Modal text-input dialog whose title, prompt, button labels, mask and alignment are set by the
 * constructor. OK and Cancel set DialogResult to true or false. OK is enabled only while the
 * editor holds non-blank text, and the InputValue dependency property holds the dialog's value.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace EasyDirect.UI.Controls.InputDialog
{
    /// <summary>
    /// Interaction logic for InputDialog.xaml
    /// </summary>    
    public partial class InputDialog : DXWindow
    {
        /// <summary>
        /// Registered under the name InputValue, matching the CLR property rather than the field
        /// name.
        /// </summary>
        public static readonly DependencyProperty DialogValueProperty = DependencyProperty.Register("InputValue", typeof(string), typeof(InputDialog), new PropertyMetadata(null));

        [ExcludeFromCodeCoverage]
        public InputDialog(string title, string promptMessage, string okbuttonText, string cancelButtonText, MaskType maskType, string mask, HorizontalAlignment horizontalContentAlignment)
        {
            InitializeComponent();
            Title = title;
            PromptLabel.Content = promptMessage;
            OkButton.Content = okbuttonText;
            CancelButton.Content = cancelButtonText;
            InputBox.Mask = mask;
            InputBox.MaskType = maskType;
            InputBox.HorizontalContentAlignment = horizontalContentAlignment;
            // Focus is requested after the mask is applied, so the user can start typing at once.
            InputBox.Focus();
        }

        public string InputValue
        {
            get { return (string)GetValue(DialogValueProperty); }
            set { SetValue(DialogValueProperty, value); }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult requires the dialog to have been opened with ShowDialog;
            // otherwise WPF throws InvalidOperationException.
            DialogResult = true;
            Close();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Whitespace-only input counts as empty: "  " disables OK, while " a " enables it.
            if (e.NewValue != null && !string.IsNullOrEmpty(e.NewValue.ToString().Trim()) && e.NewValue.ToString().Length > 0)
            {
                OkButton.IsEnabled = true;
            }
            else
            {
                OkButton.IsEnabled = false;
            }
        }
    }
}
