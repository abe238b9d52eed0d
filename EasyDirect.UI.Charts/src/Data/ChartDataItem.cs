/*
 * Holds one plotted point: an integer X value, two Y values with their display strings and units,
 * the sample and instrument ids it belongs to, and tooltip rows. The point colour is stored as a
 * Color and also exposed as a hex string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;

namespace EasyDirect.UI.Charts.Data
{
    public class ChartDataItem
    {
        public int XaxisValue { get; set; }

        public double YaxisValue { get; set; }

        public double YaxisValue2 { get; set; }

        public Color PointColor { get; set; }

        /// <summary>
        /// Formats PointColor as #AARRGGBB with alpha first and invariant culture, so A=255, R=16,
        /// G=0, B=255 yields "#FF1000FF".
        /// </summary>
        public string DrawingColor
        {
            get
            {
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "#{0:X2}{1:X2}{2:X2}{3:X2}",
                    PointColor.A,
                    PointColor.R,
                    PointColor.G,
                    PointColor.B);
            }
        }

        public string SampleId { get; set; }

        public string YaxisDisplayValue { get; set; }

        public string Yaxis2DisplayValue { get; set; }

        public string XaxisDisplayValue { get; set; }

        public Guid InstrumentDataId { get; set; }

        public Guid ParentInstrumentDataId { get; set; }

        public Guid InstrumentId { get; set; }

        public List<KeyValuePair<string, string>> GridToolTip { get; set; }

        public string DisplayUnit { get; set; }

        public string DisplayUnit2 { get; set; }
    }
}
