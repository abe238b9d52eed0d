/*
 * Fills the verification part of `SevenDirectParsedData` from the parameter list of a verification
 * telegram. `Parse` routes each parameter by name to a handler. Simple handlers copy or convert
 * the first text value into `VerificationData`. Handlers for nested sections pass the first
 * embedded record to a dedicated sub-parser, which writes into the same `parsedData`. Once all
 * parameters are handled, the parsed measurement type is mapped to the overall measurement mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    public class VerificationRecordTelegramParser
    {
        #region Private Variables

        /// <summary>
        /// Lookup from a case-sensitive parameter name to its handler; parameters with other names
        /// are ignored.
        /// </summary>
        private readonly Dictionary<string, Action<param, SevenDirectParsedData>> paramParsingMap;
        /// <summary>
        /// The four sub-parsers are created once in the constructor and reused for every telegram
        /// passed to this instance.
        /// </summary>
        private readonly VerificationSettingsRecordParser verificationSettingsParser;
        private readonly VerificationDataRecordParser verificationDataParser;
        private readonly VerificationResultRecordParser verificationResultParser;
        private readonly VerificationResourceRecordParser verificationResourceParser;

        #endregion

        #region Constructor

        internal VerificationRecordTelegramParser()
        {
            this.verificationSettingsParser = new VerificationSettingsRecordParser();
            this.verificationDataParser = new VerificationDataRecordParser();
            this.verificationResultParser = new VerificationResultRecordParser();
            this.verificationResourceParser = new VerificationResourceRecordParser();
            this.paramParsingMap = new Dictionary<string, Action<param, SevenDirectParsedData>>()
            {
                { "sample_id", this.ParseSampleIdParam },
                { "measurement_type", this.ParseMeasuremenTypeParam },
                { "method_finished", this.ParseFinishedTimeParam },
                { "comment_on_method", this.ParseSampleCommentParam },
                { "settings", this.ParseSettingsParam },
                { "measure_data", this.ParseMeasureDataParam },
                { "result", this.ParseResultParam },
                { "resource", this.ParseResourceParam },
            };
        }

        #endregion

        /// <summary>
        /// Parameters are handled in telegram order. A repeated name runs its handler again, so the
        /// last parseable value wins.
        /// </summary>
        internal void Parse(Telegram resultTelegram, SevenDirectParsedData parsedData)
        {
            foreach (var param in resultTelegram.paramlist)
            {
                var paramName = param.name;

                if (this.paramParsingMap.ContainsKey(paramName))
                {
                    this.paramParsingMap[paramName]?.Invoke(param, parsedData);
                }
            }

            // Runs after the loop so the mode reflects `measurement_type` wherever it appeared in
            // the list. If that parameter was absent or failed to parse, the value already in
            // `VerificationData` is used instead.
            parsedData.MeasurementMode = this.GetMeasurementMode(parsedData.VerificationData.measurement_type);
        }

        #region Private methods

        /// <summary>
        /// Ion measurements map to `PhIon`, and any type not listed, including undefined numeric
        /// values, maps to `None`.
        /// </summary>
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

                default:

                    return MeasurementModes.None;
            }
        }

        /// <summary>
        /// Only the first text entry is used, and an empty or missing text leaves the existing
        /// sample id unchanged.
        /// </summary>
        private void ParseSampleIdParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() == true)
            {
                parsedData.VerificationData.sample_id = param.Text[0];
            }
        }

        private void ParseMeasuremenTypeParam(param param, SevenDirectParsedData parsedData)
        {
            // Matching ignores case, and a numeric string is also accepted by `Enum.TryParse`.
            if (param.Text?.Any() == true && 
                Enum.TryParse(param.Text[0], ignoreCase: true, out EMeasurementType measurementType))
            {
                parsedData.VerificationData.measurement_type = measurementType;
            }
        }

        /// <summary>
        /// The timestamp is parsed with invariant culture rules; text that does not parse leaves
        /// `method_finished` unchanged.
        /// </summary>
        private void ParseFinishedTimeParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() == true &&
                DateTime.TryParse(s: param.Text[0],
                                  provider: DateTimeFormatInfo.InvariantInfo,
                                  styles: DateTimeStyles.None,
                                  out DateTime finishedTime))
            {
                parsedData.VerificationData.method_finished = finishedTime;
            }
        }

        private void ParseSampleCommentParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Text?.Any() == true)
            {
                parsedData.VerificationData.comment_on_method = param.Text[0];
            }
        }

        /// <summary>
        /// Only the first embedded item is examined. If it is not a record, or its type is not
        /// "ResultVerificationSettings" (compared ignoring case), the section is skipped without
        /// error. The three handlers below follow the same rule with their own record types.
        /// </summary>
        private void ParseSettingsParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() == true && 
                param.Items[0] is @record r &&
                r.type.Equals("ResultVerificationSettings", StringComparison.OrdinalIgnoreCase))
            {
                this.verificationSettingsParser.Parse(r, parsedData);
            }
        }

        /// <summary>
        /// For example, a "measure_data" parameter whose first item is a record of type
        /// "resultverificationdata" is accepted and passed to the data sub-parser.
        /// </summary>
        private void ParseMeasureDataParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() == true && 
                param.Items[0] is @record r &&
                r.type.Equals("ResultVerificationData", StringComparison.OrdinalIgnoreCase))
            {
                this.verificationDataParser.Parse(r, parsedData);
            }
        }

        private void ParseResultParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() == true &&
                param.Items[0] is @record r &&
                r.type.Equals("ResultVerificationResult", StringComparison.OrdinalIgnoreCase))
            {
                this.verificationResultParser.Parse(r, parsedData);
            }
        }

        /// <summary>
        /// The resource record is handed over whole; how its fields land in `parsedData` is up to
        /// the resource sub-parser.
        /// </summary>
        private void ParseResourceParam(param param, SevenDirectParsedData parsedData)
        {
            if (param.Items?.Any() == true &&
                param.Items[0] is @record r &&
                r.type.Equals("ResultVerificationResource", StringComparison.OrdinalIgnoreCase))
            {
                this.verificationResourceParser.Parse(r, parsedData);
            }
        }

        #endregion
    }
}
