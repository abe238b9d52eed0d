/*
 * Content control with an extra Footer slot, styled by a theme style keyed to its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace EasyDirect.UI.Controls.Wizard
{
    public class DialogContent : ContentControl
    {
        #region Footer

        public static readonly DependencyProperty FooterProperty;

        static DialogContent()
        {
            FooterProperty = DependencyProperty.Register("Footer", typeof(object), typeof(DialogContent), new UIPropertyMetadata(null));
            // Makes WPF look up the default style for DialogContent itself instead of
            // ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogContent), new FrameworkPropertyMetadata(typeof(DialogContent)));
        }

        public DialogContent()
        {
            // The control is not a focus stop itself; focus goes to the controls inside it.
            Focusable = false;
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        #endregion
    }
}
