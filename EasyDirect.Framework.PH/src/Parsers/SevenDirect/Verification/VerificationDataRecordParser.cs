/*
 * Reads the measure-data record of a verification telegram into a new ResultVerificationData
 * object, using a table that maps parameter names to handlers. When the loop ends, the object
 * replaces parsedData.VerificationData.measure_data. Each handler uses only the first text element
 * of its parameter. Unit and endpoint codes are parsed case-insensitively into enums. A value that
 * fails to parse leaves the field at its default.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

    internal class VerificationDataRecordParser
    {
        /// <summary>
        /// Parameter names are matched exactly. Parameters without an entry, or whose handler is
        /// null, are skipped.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultVerificationData>> paramParsingMap;

        internal VerificationDataRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultVerificationData>>
            {
                { "standard_unit", ParseStandardUnitParam },
                { "buffer_value_at_reference_temperature", ParseBufferReferenceParam },
                { "buffer_standard_lot_number", ParseBufferLotNumberParam },
                { "buffer_value_at_real_temperature", ParseBufferRealParam },
                { "raw_value", ParseRawValueParam },
                { "raw_value_unit", ParseRawValueUnitParam },
                { "endpoint_type", ParseEndPointTypeParam }
            };
        }

        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            // A new object is created for each record, so parsing a second record replaces all
            // earlier measure data instead of merging with it.
            var reading = new ResultVerificationData();
            foreach (param param in resultRecord.paramlist)
            {
                string name = param.name;
                if (paramParsingMap.ContainsKey(name))
                {
                    paramParsingMap[name]?.Invoke(param, reading);
                }
            }

            // Requires VerificationData to be non-null, which SevenDirectParsedData.Initialize
            // guarantees.
            parsedData.VerificationData.measure_data = reading;
        }

        private void ParseStandardUnitParam(param param, ResultVerificationData resultData)
        {
            if (param.Text?.Any() == true)
            {
                // Enum.TryParse also accepts numeric strings, so a digit string is stored even if
                // it matches no named member.
                if (Enum.TryParse<ECommonUnit>(param.Text[0], true, out var standardUnit))
                {
                    resultData.standard_unit = standardUnit;
                }
            }
        }

        private void ParseBufferLotNumberParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.buffer_standard_lot_number = param.Text[0];
            }
        }

        private void ParseBufferReferenceParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                // decfloat keeps the text unparsed. The converter does the numeric interpretation
                // later, during the range check.
                reading.buffer_value_at_reference_temperature = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseBufferRealParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.buffer_value_at_real_temperature = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseRawValueParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.raw_value = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseRawValueUnitParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse<ECommonUnit>(param.Text[0], true, out var rawValueUnit))
                {
                    reading.raw_value_unit = rawValueUnit;
                }
            }
        }

        private void ParseEndPointTypeParam(param param, ResultVerificationData reading)
        {
            if (param.Text?.Any() == true)
            {
                // An unparseable endpoint type leaves endpoint_type at its default, and the
                // converter then maps that default value.
                if (Enum.TryParse<EEndpointType>(param.Text[0], true, out var endPointType))
                {
                    reading.endpoint_type = endPointType;
                }
            }
        }
    }
}
