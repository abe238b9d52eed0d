/*
 * Reads a measurement telegram into the shared SevenDirectParsedData. Parse walks the telegram's
 * parameters and dispatches each one by name through a table. Plain parameters such as sample id,
 * type, finish time and comment are written straight into MeasurementData. The settings, measure
 * data, result, resource and interval parameters carry nested records or items, which go to
 * sub-parsers created once in the constructor. After the parameters are handled, the measurement
 * type is translated into the application's measurement mode. The settings and interval handlers
 * both write HasIntervalMeasurements, so the order of parameters in the telegram decides its final
 * value.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasurementRecordTelegramParser
    {
        /// <summary>
        /// Keys compare case-sensitively, and parameters whose names are absent from the table are
        /// skipped silently.
        /// </summary>
        private readonly Dictionary<string, Action<param, SevenDirectParsedData>> paramParsingMap;
        private readonly MeasureSettingsRecordParser measureSettingsParser;
        private readonly MeasureDataRecordParser measureDataParser;
        private readonly MeasureResultRecordParser measureResultParser;
        private readonly MeasureResourceRecordParser measureResourceParser;
        private readonly MeasureIntervalRecordParser measureIntervalParser;

        /// <summary>
        /// Each sub-parser is built once here and reused by every Parse call on this instance.
        /// </summary>
        internal MeasurementRecordTelegramParser()
        {
            measureSettingsParser = new MeasureSettingsRecordParser();
            measureDataParser = new MeasureDataRecordParser();
            measureResultParser = new MeasureResultRecordParser();
            measureResourceParser = new MeasureResourceRecordParser();
            measureIntervalParser = new MeasureIntervalRecordParser();

            paramParsingMap = new Dictionary<string, Action<param, SevenDirectParsedData>>()
            {
                { "sample_id", ParseSampleIdParam },
                { "measurement_type", ParseMeasuremenTypeParam },
                { "method_finished", ParseFinishedTimeParam },
                { "comment_on_method", ParseSampleCommentParam },
                { "settings", ParseSettingsParam},
                { "measure_data", ParseMeasureDataParam},
                { "result", ParseResultParam},
                { "resource", ParseResourceParam},
                { "interval_readings", ParseIntervalParam},
            };
        }

        /// <summary>
        /// parsedData.MeasurementData must be non-null, because every handler and the final mode
        /// step read or write it.
        /// </summary>
        internal void Parse(Telegram resultTelegram, SevenDirectParsedData parsedData)
        {
            foreach (param param in resultTelegram.paramlist)
            {
                var paramName = param.name;

                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(param, parsedData);
                }
            }

            // Runs after the loop so it sees the type taken from the telegram. Without a
            // measurement_type parameter that parses, it maps whatever value measurement_type
            // already held.
            parsedData.MeasurementMode = GetMeasurementMode(parsedData.MeasurementData.measurement_type);
        }

        private MeasurementModes GetMeasurementMode(EMeasurementType measurementType)
        {
            switch (measurementType)
            {
                case EMeasurementType.eMeasurementType_PH:
                    return MeasurementModes.Ph;
                case EMeasurementType.eMeasurementType_Redox:
                    return MeasurementModes.Redox;
                case EMeasurementType.eMeasurementType_Conductivity:
                    return MeasurementModes.Conductivity;
                case EMeasurementType.eMeasurementType_Ion:
                    return MeasurementModes.PhIon;
                // Any type not mapped above, including a numeric enum value with no named member,
                // becomes None.
                default:
                    return MeasurementModes.None;
            }
        }

        private void ParseSampleIdParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() ?? false)
            {
                parsedData.MeasurementData.sample_id = param.Text[0];
            }
        }

        private void ParseMeasuremenTypeParam(param param, SevenDirectParsedData parsedData)
        {
            // Enum names match case-insensitively. A numeric string is also accepted, and a number
            // with no named member later maps to MeasurementModes.None.
            if ((param.Text?.Any() ?? false) && Enum.TryParse<EMeasurementType>(param.Text[0], true, out var measurementType))
            {
                parsedData.MeasurementData.measurement_type = measurementType;
            }
        }

        private void ParseFinishedTimeParam(param param, SevenDirectParsedData parsedData)
        {
            // Parsed with invariant-culture formats and DateTimeStyles.None, so a time with no
            // offset keeps Unspecified kind. Text that does not parse leaves method_finished
            // unchanged.
            if ((param.Text?.Any() ?? false) && DateTime.TryParse(param.Text[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out var finishedTime))
            {
                parsedData.MeasurementData.method_finished = finishedTime;
            }
        }

        private void ParseSampleCommentParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() ?? false)
            {
                parsedData.MeasurementData.comment_on_method = param.Text[0];
            }
        }

        private void ParseSettingsParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                // Only the first item is examined, and its record type must equal
                // ResultMeasureSettings, ignoring case. Otherwise the parameter is ignored and the
                // settings stay as they were. The three handlers below apply the same rule with
                // their own type names.
                if (param.Items[0] is record settingRecord && settingRecord.type.Equals("ResultMeasureSettings", StringComparison.OrdinalIgnoreCase))
                {
                    measureSettingsParser.Parse(settingRecord, parsedData);
                }
            }
        }

        private void ParseMeasureDataParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                if (param.Items[0] is record measureDataRecord && measureDataRecord.type.Equals("ResultMeasureData", StringComparison.OrdinalIgnoreCase))
                {
                    measureDataParser.Parse(measureDataRecord, parsedData);
                }
            }
        }

        private void ParseResultParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                if (param.Items[0] is record resultRecord && resultRecord.type.Equals("ResultMeasureResult", StringComparison.OrdinalIgnoreCase))
                {
                    measureResultParser.Parse(resultRecord, parsedData);
                }
            }
        }

        private void ParseResourceParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                if (param.Items[0] is record resourceRecord && resourceRecord.type.Equals("ResultMeasureResource", StringComparison.OrdinalIgnoreCase))
                {
                    measureResourceParser.Parse(resourceRecord, parsedData);
                }
            }
        }

        private void ParseIntervalParam(param param, SevenDirectParsedData parsedData)
        {
            // The first element decides the branch. When it is an item, the whole Items array is
            // cast and handed to the interval parser.
            if ((param.Items?.Any() ?? false) && param.Items[0] is item)
            {
                measureIntervalParser.Parse(param.Items.Cast<item>(), parsedData);
            }
            else
            {
                // An empty or non-item interval_readings parameter clears the flag. This overrides
                // a true value set by a settings parameter that came earlier, while a settings
                // parameter that comes later sets the flag again.
                parsedData.HasIntervalMeasurements = false;
            }
        }
    }
}
