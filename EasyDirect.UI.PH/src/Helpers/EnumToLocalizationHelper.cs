/*
 * Builds the option lists that pair a localized display string with an enum value for selection
 * controls, one static method per list. Every method creates a fresh list of new FormatEnumHelper
 * objects on each call. The texts come from the LocalizationService instance captured when the
 * class is first used, and its Resources property is read on each call rather than cached here.
 * List order is the order the entries appear to the user, and no method depends on another.
 */
using EasyDirect.Common.Enums;
using EasyDirect.UI.PH.Enums;
using EasyDirect.UI.CyreNia;
using EasyDirect.UI.CyreNia.Localization;
using System;
using System.Collections.Generic;

namespace EasyDirect.UI.PH.Helpers
{
    public static class EnumToLocalizationHelper
    {
        /// <summary>
        /// Captured once by the static constructor and shared by every list method.
        /// </summary>
        private static readonly LocalizationService LocalizationServiceInstance;

        /// <summary>
        /// Runs before the first member access, so LocalizationService.Instance must be usable by
        /// then; an exception here surfaces as a TypeInitializationException on this and every
        /// later use of the class.
        /// </summary>
        static EnumToLocalizationHelper()
        {
            LocalizationServiceInstance = LocalizationService.Instance;
        }

        /// <summary>
        /// Gets the instrument communication types list
        /// </summary>
        /// <returns>collection of FormatEnumHelper</returns>
        public static List<FormatEnumHelper> GetPhInstrumentTypes()
        {
            // New list and new entries on every call, so callers may bind or change the result
            // without affecting other views; because FormatEnumHelper derives from
            // DependencyObject, the entries can only be accessed from the thread that created
            // them.
            return new List<FormatEnumHelper>() {
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0356, Value = PhInstrumentType.SevenDirect },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0190, Value = PhInstrumentType.FiveEasy },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0191, Value = PhInstrumentType.Seven2GoPro },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0217, Value = PhInstrumentType.SevenExcellence },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0218, Value = PhInstrumentType.SevenCompact },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0272, Value = PhInstrumentType.SevenCompactDuo },
                 new FormatEnumHelper(){ Text = LocalizationServiceInstance.Resources.Resource0346, Value = PhInstrumentType.Pro2Go }
            };
        }

        /// <summary>
        /// Get the parity bit values
        /// </summary>
        /// <returns>List of parity bits</returns>
        public static List<FormatEnumHelper> GetParityBits()
        {
            // Five parity choices in the fixed order None, Odd, Even, Mark, Space; the None entry
            // uses the same resource text as the None handshake entry.
            return new List<FormatEnumHelper>() { 
            new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0174, Value = ParityBit.None },
           new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0175, Value = ParityBit.Odd },
            new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0176, Value = ParityBit.Even },
            new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0177, Value = ParityBit.Mark },
            new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0178, Value = ParityBit.Space}
    };
        }

        /// <summary>
        /// Gets the handshake modes
        /// </summary>
        /// <returns>List of modes</returns>
        public static List<FormatEnumHelper> GetHandShakeModes()
        {
            // Three handshake choices; since None shares its resource with the parity None entry,
            // changing that resource string changes both lists.
            return new List<FormatEnumHelper>() {
            new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0174, Value = HandShakeMode.None },
             new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0179, Value = HandShakeMode.XonXoff},
             new FormatEnumHelper() { Text = LocalizationServiceInstance.Resources.Resource0180, Value = HandShakeMode.RtsCts }
    };
        }

        /// <summary>
        /// Gets the export types
        /// </summary>
        /// <returns>List of export types</returns>
        public static List<FormatEnumHelper> GetExportTypes()
        {
            // Two export formats, CSV before Excel; Value holds the ExportType member boxed as
            // System.Enum, so consumers cast it back to ExportType.
            return new List<FormatEnumHelper> { new
                    FormatEnumHelper{ Text = LocalizationServiceInstance.Resources.Resource0233,Value = ExportType.Csv},
                         new FormatEnumHelper {Text = LocalizationServiceInstance.Resources.Resource0234,Value = ExportType.Excel } };
        }
        /// <summary>
        /// Gets the Delimiter types
        /// </summary>
        /// <returns>List of Delimiter types</returns>
        public static List<FormatEnumHelper> GetDelimiter()
        {
            // Three delimiter choices in the order tab, comma, semicolon, each carrying its
            // DelimiterTypes member as Value.
            return new List<FormatEnumHelper> { new
                    FormatEnumHelper{ Text = LocalizationServiceInstance.Resources.Resource0514,Value = DelimiterTypes.Tab},
                         new FormatEnumHelper {Text = LocalizationServiceInstance.Resources.Resource0515,Value = DelimiterTypes.Comma },
                         new FormatEnumHelper {Text = LocalizationServiceInstance.Resources.Resource0516,Value = DelimiterTypes.SemiColon } };
        }

        /// <summary>
        /// Get the chart types
        /// </summary>
        /// <returns>List of chart types</returns>
        public static List<FormatEnumHelper> GetChartTypes()
        {
            // Two chart types, with the bar chart listed before the line chart.
            return new List<FormatEnumHelper>() { new FormatEnumHelper() {Text= LocalizationServiceInstance.Resources.Resource0403, Value= ChartTypes.BarChart },new FormatEnumHelper() {Text= LocalizationServiceInstance.Resources.Resource0402, Value= ChartTypes.LineChart } };
        }

        /// <summary>
        /// Gets the print header footer items
        /// </summary>
        /// <returns>list of items</returns>
        public static List<FormatEnumHelper> GetPrintHeaderFooterItems()
        {
            // Seven header or footer choices: free text, date, time, date and time, instrument
            // type, serial number and instrument name, each mapped to its PrintHeaderFooterItem
            // member.
            return new List<FormatEnumHelper>()
            {
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0336,Value=PrintHeaderFooterItem.FreeText },
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0334,Value=PrintHeaderFooterItem.Date},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0335,Value=PrintHeaderFooterItem.Time},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0051,Value=PrintHeaderFooterItem.DateTime},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0158,Value=PrintHeaderFooterItem.InstrumentType},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0028,Value=PrintHeaderFooterItem.SerialNumber},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0027,Value=PrintHeaderFooterItem.InstrumentName}
            };

        }

        /// <summary>
        /// Same entries and order as GetPrintHeaderFooterItems but without serial number and
        /// instrument name, leaving five; the two lists are built separately, so adding or
        /// reordering an item has to be done in both methods.
        /// </summary>
        public static List<FormatEnumHelper> GetAllTabPrintHeaderFooterItems()
        {
            return new List<FormatEnumHelper>()
            {
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0336,Value=PrintHeaderFooterItem.FreeText },
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0334,Value=PrintHeaderFooterItem.Date},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0335,Value=PrintHeaderFooterItem.Time},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0051,Value=PrintHeaderFooterItem.DateTime},
                new FormatEnumHelper(){Text=LocalizationServiceInstance.Resources.Resource0158,Value=PrintHeaderFooterItem.InstrumentType},
            };

        }
    }
}
