/*
 * Builds the result part of a SevenDirect measurement from one XML record and flags aborted runs.
 * Parse looks up each param by name in a handler table. Each handler converts the first text value
 * as an enum, date or number text and writes it into a new ResultMeasureResult, which then
 * replaces parsedData.MeasurementData.result. After all params are applied, IsTerminated is set
 * from the final result_status, so it reflects the last status param that parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasureResultRecordParser
    {
        /// <summary>
        /// Name-to-handler table; names not listed here, or differing in case, are skipped without
        /// error.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultMeasureResult>> paramParsingMap;

        internal MeasureResultRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultMeasureResult>>
            {
                { "result_status", ParseResultStatusParam },
                { "measurement_end_time", ParseEndTimeParam },
                { "measurement_value", ParseMeasValueParam },
                { "measurement_unit", ParseMeasuremenUnitParam },
                { "temperature_value", ParseTempValueParam },
                { "temperature_unit", ParseTemperatureUnitParam },
                { "performed_by", ParsePerformedByParam }
            };
        }

        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            ResultMeasureResult resultData = new ResultMeasureResult();

            foreach (var currentParam in resultRecord.paramlist)
            {
                string paramName = currentParam.name;
                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(currentParam, resultData);
                }
            }

            parsedData.MeasurementData.result = resultData;
            // Set only after the loop so it sees the final status; if no result_status param
            // parsed, the field's default enum value is what gets compared.
            parsedData.IsTerminated = resultData.result_status.Equals(EResultStatus.eResultStatus_User_Abort);
        }

        void ParseResultStatusParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // Matches enum member names ignoring case; Enum.TryParse also accepts numeric
                // text, and a failed parse leaves the status already held in resultData in place.
                if (Enum.TryParse(param.Text[0], true, out EResultStatus resultStatus))
                {
                    resultData.result_status = resultStatus;
                }
            }
        }

        /// <summary>
        /// Measurement and temperature units share the ECommonUnit enum, so both handlers apply the
        /// same case-insensitive parsing rule.
        /// </summary>
        void ParseMeasuremenUnitParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit measurementUnit))
                {
                    resultData.measurement_unit = measurementUnit;
                }
            }
        }

        void ParseTemperatureUnitParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit temperatureUnit))
                {
                    resultData.temperature_unit = temperatureUnit;
                }
            }
        }

        void ParseMeasValueParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                // The number is kept as its original text inside decfloat; no numeric parsing or
                // culture handling happens here.
                resultData.measurement_value = new decfloat { Value = param.Text[0] };
            }
        }

        void ParseEndTimeParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                if (DateTime.TryParse(param.Text[0], DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None,
                    out DateTime endTime))
                {
                    resultData.measurement_end_time = endTime;
                }
            }
        }

        void ParseTempValueParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                resultData.temperature_value = new decfloat { Value = param.Text[0] };
            }
        }

        void ParsePerformedByParam(param param, ResultMeasureResult resultData)
        {
            if (param.Text?.Any() == true)
            {
                resultData.performed_by = param.Text[0];
            }
        }
    }
}
