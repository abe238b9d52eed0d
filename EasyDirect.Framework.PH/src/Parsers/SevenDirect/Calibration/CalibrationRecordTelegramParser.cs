/*
 * Reads a calibration result telegram into SevenDirectParsedData by dispatching each named param
 * to a handler. Text params for sample ID, measurement type, finish time and comment are copied or
 * parsed into CalibrationData. The settings, measure_data, result and resource params go to
 * dedicated record parsers when their first item is a record of the expected type. After every
 * param is handled, Parse derives MeasurementMode from the parsed measurement type, which
 * CalibrationBoConverter uses to choose between pH, ion and conductivity handling.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    /// <summary>
    /// One instance of each record parser is created here and reused on every Parse call.
    /// </summary>
    public class CalibrationRecordTelegramParser
    {
        /// <summary>
        /// Keys use the default case-sensitive ordinal comparison, so a param name must match
        /// exactly to be handled.
        /// </summary>
        private readonly Dictionary<string, Action<param,SevenDirectParsedData>> paramParsingMap;
        private readonly CalibrationSettingsRecordParser calibrationSettingsParser;
        private readonly CalibrationDataRecordParser calibrationDataParser;
        private readonly CalibrationResultRecordParser calibrationResultParser;
        private readonly CalibrationResourceRecordParser calibrationResourceParser;
        #region Constructors

        internal CalibrationRecordTelegramParser()
        {
            this.calibrationSettingsParser = new CalibrationSettingsRecordParser();
            this.calibrationDataParser = new CalibrationDataRecordParser();
            this.calibrationResultParser = new CalibrationResultRecordParser();
            this.calibrationResourceParser = new CalibrationResourceRecordParser();
            this.paramParsingMap = new Dictionary<string, Action<param, SevenDirectParsedData>>()
            {
                {"sample_id", this.ParseSampleIdParam},
                {"measurement_type", this.ParseMeasuremenTypeParam},
                {"method_finished", this.ParseFinishedTimeParam },
                {"comment_on_method", this.ParseSampleCommentParam },
                {"settings", this.ParseSettingsParam },
                {"measure_data", this.ParseMeasureDataParam },
                {"result", this.ParseResultParam },
                {"resource", this.ParseResourceParam }
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Params are handled in telegram order, and names without an entry are skipped. A repeated
        /// name runs its handler again, so for text params the last value wins.
        /// </summary>
        internal void Parse(Telegram resultTelegram, SevenDirectParsedData parsedData)
        {
            foreach (param item in resultTelegram.paramlist)
            {
                var paramName = item.name;
                if (this.paramParsingMap.ContainsKey(paramName))
                {
                    this.paramParsingMap[paramName]?.Invoke(item, parsedData);
                }
            }
            // Runs after the loop because measurement_type is known only once its param has been
            // handled. If that param is missing or unparsable, the mode follows whatever value
            // CalibrationData already holds.
            parsedData.MeasurementMode = GetMeasurementMode(parsedData.CalibrationData.measurement_type);
        }

        private MeasurementModes GetMeasurementMode(EMeasurementType measurementType)
        {
            // Ion maps to PhIon, which the converter handles with pH-style slope and offset plus
            // the ion settings.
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
                // Types that are not mapped give None, and the converter then treats them like
                // conductivity.
                default: return MeasurementModes.None;
            }
        }
        private void ParseSampleIdParam(param param, SevenDirectParsedData parsedData)
        {
            // Only the first text entry is used; a null or empty Text leaves sample_id unchanged.
            if (param.Text?.Any() ?? false)
            {
                parsedData.CalibrationData.sample_id = param.Text[0];
            }
        }

        private void ParseMeasuremenTypeParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() ?? false)
            {
                // Matching ignores case, and Enum.TryParse also accepts numeric strings; a value
                // that fails leaves the previous type in place.
                if (Enum.TryParse(param.Text[0], true, out EMeasurementType result))
                {
                    parsedData.CalibrationData.measurement_type = result;
                }
            }
        }

        private void ParseFinishedTimeParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() ?? false)
            {
                // Parsed with the invariant culture; a failed parse leaves method_finished
                // unchanged.
                if (DateTime.TryParse(param.Text[0], DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out DateTime result))
                {
                    parsedData.CalibrationData.method_finished = result;
                }
            }
        }

        private void ParseSampleCommentParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() ?? false)
            {
                parsedData.CalibrationData.comment_on_method = param.Text[0];
            }
        }

        private void ParseSettingsParam(param param, SevenDirectParsedData parsedData)
        {
            // Only the first item is inspected, and its record type must match ignoring case.
            // Anything else is ignored here, and CalibrationBoConverter later rejects data whose
            // settings section is null.
            if (param.Items?.Any() ?? false)
            {
                if ((param.Items[0] is record calibSettingsRecord) && calibSettingsRecord.type.Equals("ResultCalibrationSettings", StringComparison.OrdinalIgnoreCase))
                {
                    this.calibrationSettingsParser.Parse(calibSettingsRecord, parsedData);
                }
            }
        }

        private void ParseMeasureDataParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                // Same first-item rule; the record type must be ResultCalibrationData.
                if ((param.Items[0] is record result) && result.type.Equals("ResultCalibrationData", StringComparison.OrdinalIgnoreCase))
                {
                    this.calibrationDataParser.Parse(result, parsedData);
                }
            }
        }
        private void ParseResultParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                // Same first-item rule; the record type must be ResultCalibrationResult.
                if ((param.Items[0] is record result) && result.type.Equals("ResultCalibrationResult", StringComparison.OrdinalIgnoreCase))
                {
                    this.calibrationResultParser.Parse(result, parsedData);
                }
            }
        }

        private void ParseResourceParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() ?? false)
            {
                // Same first-item rule; the record type must be ResultCalibrationResource.
                if ((param.Items[0] is record resource) && resource.type.Equals("ResultCalibrationResource", StringComparison.OrdinalIgnoreCase))
                {
                    this.calibrationResourceParser.Parse(resource, parsedData);
                }
            }
        }

        #endregion
    }
}
