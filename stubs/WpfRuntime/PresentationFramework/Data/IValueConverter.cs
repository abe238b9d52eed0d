// Stand-in for System.Windows.Data.IValueConverter of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows.Data
{
    using System.Globalization;

    /// <summary>
    /// Converts a bound value for its target and back.
    /// </summary>
    public interface IValueConverter
    {
        /// <summary>Converts the source value for the target.</summary>
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>Converts the target value back for the source.</summary>
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
