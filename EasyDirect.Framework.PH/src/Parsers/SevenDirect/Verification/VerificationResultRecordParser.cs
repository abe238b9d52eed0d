/*
 * Turns one verification result record into a ResultVerificationResult and stores it on the shared
 * parsed data. Parse walks the record's parameter list once and looks each name up in a table
 * built by the constructor. The matching handler converts that parameter's first text value and
 * writes it onto a single result object, and names not in the table are skipped. After the loop
 * the result is attached to parsedData.VerificationData, and the result status decides whether the
 * run counts as terminated.
 */
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    internal class VerificationResultRecordParser
    {
        /// <summary>
        /// Maps a parameter name to the handler that fills one field. The default string comparer
        /// is used, so the names must match exactly, including case.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultVerificationResult>> paramParsingMap;

        internal VerificationResultRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultVerificationResult>>()
            {
                { "verification_result", ParseVerificationResultParam },
                { "result_status", ParseResultStatusParam },
                { "verification_end_time", ParseEndTimeParam },
                { "measurement_value", ParseMeasValueParam },
                { "measurement_unit", ParseMeasuremenUnitParam },
                { "temperature_value", ParseTempValueParam},
                { "temperature_unit", ParseTemperatureUnitParam},
                { "performed_by", ParsePerformedByParam }
            };
        }

        /// <summary>
        /// parsedData.VerificationData must already exist before this is called. A parameter that
        /// appears twice is handled twice, so the later value wins. A handler whose text fails to
        /// parse leaves its field as it was.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            var resultData = new ResultVerificationResult();

            foreach (var param in resultRecord.paramlist)
            {
                var parameterName = param.name;

                if (!paramParsingMap.ContainsKey(parameterName))
                {
                    continue;
                }
                
                var parsingBehavior = paramParsingMap[parameterName];
                parsingBehavior?.Invoke(param, resultData);
            }

            parsedData.VerificationData.result = resultData;
            // If no result_status parsed, the field keeps the value the new object started with,
            // and IsTerminated follows from that. Only a user abort marks the run as terminated.
            parsedData.IsTerminated = resultData.result_status.Equals(EResultStatus.eResultStatus_User_Abort);
        }

        private void ParseVerificationResultParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // bool.TryParse accepts only "true" or "false" in any case. A value such as "1"
                // fails and leaves the field unchanged.
                if(bool.TryParse(param.Text[0], out bool bResult))
                {
                    resultData.verification_result = bResult;
                }
            }
        }

        private void ParseResultStatusParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // Matching ignores case. A numeric string also succeeds even when it names no
                // defined member.
                if(Enum.TryParse(param.Text[0], true, out EResultStatus eResult))
                {
                    resultData.result_status = eResult;
                }
            }
        }

        private void ParseEndTimeParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // The invariant culture keeps the reading of separators and month/day order
                // independent of the machine's culture.
                if (DateTime.TryParse(param.Text[0], DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out DateTime dtEndTime))
                {
                    resultData.verification_end_time = dtEndTime;
                }
            }
        }

        private void ParseMeasValueParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // Value holds the raw text with no numeric check here.
                resultData.measurement_value = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseMeasuremenUnitParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit eMeasuremenUnit))
                {
                    resultData.measurement_unit = eMeasuremenUnit;
                }
            }
        }

        private void ParseTempValueParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                resultData.temperature_value = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseTemperatureUnitParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit eTemperatureUnit))
                {
                    resultData.temperature_unit = eTemperatureUnit;
                }
            }
        }

        private void ParsePerformedByParam(param param, ResultVerificationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                resultData.performed_by = param.Text[0];
            }
        }
    } // END OF CLASS
}
