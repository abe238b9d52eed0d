/*
 * Supplies the content of a chart tooltip: the grid-style tooltip rows stored on the data item
 * behind the hovered series point.
 */
namespace EasyDirect.UI.PH.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Data;

    using DevExpress.Xpf.Charts;

    using EasyDirect.UI.Charts.Data;

    [ExcludeFromCodeCoverage]
    public class ChartToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ToolTipPresentationData data)
            {

                // Any other chart element, or a point whose Tag is not a ChartDataItem, falls
                // through to the empty list.
                if (data.ChartElement is SeriesPoint point)
                {
                    if (point.Tag is ChartDataItem item)
                    {
                        return item.GridToolTip;
                    }
                }
            }
            return new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Conversion back passes the value through unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
