using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace EasyDirect.UI.PH.Helpers
{
    /// <summary>
    /// DependencyObject holding a display text and its enum value for bindable lists. The
    /// DependencyProperty names "Text" and "Value" must match the CLR property names for bindings
    /// to resolve.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FormatEnumHelper : DependencyObject
    {
        /// <summary>
        /// DependencyProperty for text field.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FormatEnumHelper), new PropertyMetadata(string.Empty));

        /// <summary>
        /// DependencyProperty for selected value.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("Value", typeof(System.Enum), typeof(FormatEnumHelper), new PropertyMetadata(null));

        /// <summary>
        /// Gets or Sets the DependencyProperty for text field.
        /// </summary>
        public string Text { get => (string)GetValue(DisplayTextProperty); set => SetValue(DisplayTextProperty, value); }

        /// <summary>
        /// Gets or Sets the DependencyProperty for the selected value.
        /// </summary>
        public System.Enum Value { get => (System.Enum)GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
    }
}
