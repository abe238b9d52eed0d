/*
 * Turns one result record's parameter list into a ResultMeasureData object and stores it on the
 * parsed data's measurement section. Parsing is table-driven: a dictionary maps each parameter
 * name to a handler, and Parse walks the list, calls the handler for each known name and skips the
 * rest. A "limit" parameter holding a nested LimitSettings record creates the limit object and
 * feeds that record's parameters back through the same table. The handlers that write limit fields
 * therefore rely on that object having been created first. Text values for decfloat fields are
 * kept as read, while enums, booleans and durations are stored only when they parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement;

internal class MeasureDataRecordParser
{
    /// <summary>
    /// Keys use the default case-sensitive string comparison, so "Raw_Value" would not match and
    /// would be ignored.
    /// </summary>
    private readonly Dictionary<string, Action<param, ResultMeasureData>> paramParsingMap;

    internal MeasureDataRecordParser()
    {
        paramParsingMap = new Dictionary<string, Action<param, ResultMeasureData>>
        {
            { "raw_value", ParseRawValueParam },
            { "raw_value_unit", ParseRawValueUnitParam },
            { "endpoint_type", ParseEndpointTypeParam },
            { "measurement_duration", ParseDurationParam },
            { "used_offset", ParseOffsetParam },
            { "used_cell_constant_value", ParseCellConstantParam },
            { "limit", ParseLimitParam },
            { "limits", ParseLimitsParam },
            { "lower_limit_enable", ParseIsLowerLimitParam },
            { "upper_limit_enable", ParseIsUpperLimitParam },
            { "lower_limit", ParseLowerLimitParam },
            { "upper_limit", ParseUpperLimitParam },
            { "result_limit_unit", ParseLimitUnitParam }
        };
    }

    internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
    {
        // A new object is built on each call, so fields absent from the record stay at their
        // defaults.
        var resultData = new ResultMeasureData();
        foreach (var resultRecordParameter in resultRecord.paramlist)
        {
            var parameterName = resultRecordParameter.name;
            if (paramParsingMap.ContainsKey(parameterName))
            {
                paramParsingMap[parameterName]?.Invoke(resultRecordParameter, resultData);
            }
        }

        // Overwrites any measure data stored by an earlier call.
        parsedData.MeasurementData.measure_data = resultData;
    }

    private void ParseRawValueParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true)
        {
            // Only the first text element is used, and it is stored unchanged, so no number format
            // is checked here.
            resultData.raw_value = new decfloat { Value = param.Text[0] };
        }
    }

    private void ParseRawValueUnitParam(param param, ResultMeasureData resultData)
    {
        // Matching ignores case, and Enum.TryParse also accepts numeric strings; an unparsable
        // unit leaves the field untouched.
        if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out ECommonUnit commonUnit))
        {
            resultData.raw_value_unit = commonUnit;
        }
    }

    private void ParseEndpointTypeParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EEndpointType endpointType))
        {
            resultData.endpoint_type = endpointType;
        }
    }

    private void ParseDurationParam(param param, ResultMeasureData resultData)
    {
        // With NumberStyles.Any and the invariant culture, "1,500" parses to 1500 because
        // thousands separators are allowed.
        if (param.Text?.Any() == true && long.TryParse(param.Text[0], NumberStyles.Any, CultureInfo.InvariantCulture,
                out var time))
        {
            resultData.measurement_duration = time;
        }
    }

    private void ParseOffsetParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true)
        {
            resultData.used_offset = new decfloat { Value = param.Text[0] };
        }
    }

    private void ParseCellConstantParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true)
        {
            resultData.used_cell_constant_value = new decfloat { Value = param.Text[0] };
        }
    }

    private void ParseLimitParam(param param, ResultMeasureData resultData)
    {
        // Only the first item is examined, and its record type must equal "LimitSettings" ignoring
        // case.
        if (param.Items?.Any() == true && param.Items[0] is record record &&
            record.type.Equals("LimitSettings", StringComparison.OrdinalIgnoreCase))
        {
            // A later "limit" parameter replaces any limit settings built from an earlier one.
            resultData.limit = new LimitSettings();
            var paramsOfLimitRecord = record.paramlist;
            foreach (var paramOfLimitRecord in paramsOfLimitRecord)
            {
                var parameterName = paramOfLimitRecord.name;
                if (paramParsingMap.ContainsKey(parameterName))
                {
                    // Nested parameters go through the same map, so limit-field handlers run here
                    // after the limit object exists.
                    paramParsingMap[parameterName]?.Invoke(paramOfLimitRecord, resultData);
                }
            }
        }
    }

    private void ParseLimitsParam(param param, ResultMeasureData resultData)
    {
        // bool.TryParse accepts "true" or "false" in any case with surrounding whitespace; a value
        // such as "1" is skipped.
        if (param.Text?.Any() == true && bool.TryParse(param.Text[0], out var limits))
        {
            resultData.limit.limits = limits;
        }
    }

    private void ParseIsLowerLimitParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true && bool.TryParse(param.Text[0], out var isLowerLimit))
        {
            resultData.limit.lower_limit_enable = isLowerLimit;
        }
    }

    private void ParseIsUpperLimitParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true && bool.TryParse(param.Text[0], out var isUpperLimit))
        {
            resultData.limit.upper_limit_enable = isUpperLimit;
        }
    }

    private void ParseLowerLimitParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true)
        {
            resultData.limit.lower_limit = new decfloat { Value = param.Text[0] };
        }
    }

    private void ParseUpperLimitParam(param param, ResultMeasureData resultData)
    {
        if (param.Text?.Any() == true)
        {
            resultData.limit.upper_limit = new decfloat { Value = param.Text[0] };
        }
    }

    private void ParseLimitUnitParam(param param, ResultMeasureData resultData)
    {
        // Uses the same unit enum and case-insensitive matching as the raw value unit.
        if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out ECommonUnit resultLimitUnit))
        {
            resultData.limit.result_limit_unit = resultLimitUnit;
        }
    }
}
