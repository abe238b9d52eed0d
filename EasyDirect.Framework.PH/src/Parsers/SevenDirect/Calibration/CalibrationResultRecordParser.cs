/*
 * Turns one calibration-result record into a ResultCalibrationResult and attaches it to the shared
 * parsed data. Parse dispatches each recognised parameter to a handler through a name-keyed map,
 * and skips unknown names. It also flags the parse as terminated when the status is a user abort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationResultRecordParser
    {
        /// <summary>
        /// Keys are exact, case-sensitive parameter names. Each handler writes one field of the
        /// result object built inside Parse. A duplicate key in the initializer would throw when
        /// the parser is constructed.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultCalibrationResult>> paramParsingMap;

        internal CalibrationResultRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationResult>>
            {
                { "result_status", ParseResultStatusParam },
                { "calibration_end_time", ParseEndTimeParam },
                { "performed_by", ParsePerformedByParam },
            };
        }

        internal void Parse(@record resultRecord, SevenDirectParsedData parsedData)
        {
            var resultData = new ResultCalibrationResult();

            foreach (param param in resultRecord.paramlist)
            {
                string paramName = param.name;
                // Unknown names are skipped. If a name repeats in the list, the handler runs again
                // and the later value overwrites the earlier one.
                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(param, resultData);
                }
            }

            parsedData.CalibrationData.result = resultData;
            // Runs after every parameter has been read. If result_status was missing or failed to
            // parse, the comparison uses the value a new ResultCalibrationResult already holds.
            parsedData.IsTerminated = resultData.result_status.Equals(EResultStatus.eResultStatus_User_Abort);
        }

        private void ParseResultStatusParam(param param, ResultCalibrationResult resultData)
        {
            // Only the first text entry is read. A null or empty Text, or a string that does not
            // name an EResultStatus member in any letter case, leaves the field untouched.
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EResultStatus resultStatusEnum))
            {
                resultData.result_status = resultStatusEnum;
            }
        }

        private void ParseEndTimeParam(param param, ResultCalibrationResult resultData)
        {
            // Parsing is culture-independent, so the record's timestamp format does not depend on
            // the machine's regional settings. Text that does not parse leaves the field
            // unchanged.
            if (param.Text?.Any() == true && DateTime.TryParse(param.Text[0], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out DateTime timeObj))
            {
                resultData.calibration_end_time = timeObj;
            }
        }

        private void ParsePerformedByParam(param param, ResultCalibrationResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                resultData.performed_by = param.Text[0];
            }
        }
    }
}
