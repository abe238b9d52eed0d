/*
 * Turns one calibration-settings record into a ResultCalibrationSettings object and stores it as
 * the settings of the shared calibration data. The record's parameters are dispatched by name
 * through a map to small handlers. Each handler reads only the first text entry and sets one
 * field. It leaves the field at its default when the text is absent or fails to parse, so a
 * partial or malformed record still yields a settings object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationSettingsRecordParser
    {
        /// <summary>
        /// One handler per supported parameter name, matched case-sensitively. Adding a parameter
        /// means adding an entry here plus a handler that writes the matching settings field.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultCalibrationSettings>> paramParsingMap;

        internal CalibrationSettingsRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationSettings>>
            {
                { "method_id", ParseMethodIdParam },
                { "temperature_capture", ParseTemperatureCaptureParam },
                { "endpoint_type", ParseEndPointTypeParam },
                { "stability_criteria", ParseStableCriteriaParam },
                { "endpoint_time", ParseEndpointTimeParam },
                { "ion_type", ParseIonTypeParam },
                { "molar_mass", ParseMolarMassParam },
                { "ion_charge", ParseIonChargeParam },
                { "calibration_mode", ParseCalibrationModeParam },
                { "calibration_points", ParseCalibrationPointsParam },
            };
        }

        internal void Parse(@record resultRecord, SevenDirectParsedData parsedData)
        {
            var resultData = new ResultCalibrationSettings();

            foreach (param param in resultRecord.paramlist)
            {
                string paramName = param.name;
                // Parameters without a handler are ignored. A repeated name lets its last valid
                // occurrence win.
                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(param, resultData);
                }
            }

            // The new settings object replaces any settings already on CalibrationData rather than
            // merging into them.
            parsedData.CalibrationData.settings = resultData;
        }

        private void ParseMethodIdParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                settings.method_id = param.Text[0];
            }
        }

        private void ParseTemperatureCaptureParam(param param, ResultCalibrationSettings settings)
        {
            // Enum.TryParse ignores case here and also accepts numeric text. For example, "2"
            // becomes the member with value 2, even if no member has that value.
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out ETemperatureCapture temperatureEnum))
            {
                settings.temperature_capture = temperatureEnum;
            }
        }

        private void ParseEndPointTypeParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EEndpointType endPointTypeEnum))
            {
                settings.endpoint_type = endPointTypeEnum;
            }
        }

        private void ParseIonTypeParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EIonType ionTypeEnum))
            {
                settings.ion_type = ionTypeEnum;
            }
        }

        private void ParseIonChargeParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EIonCharge ionChargeEnum))
            {
                settings.ion_charge = ionChargeEnum;
            }
        }

        private void ParseMolarMassParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // The text is stored as-is, without any numeric check. So a non-numeric molar mass
                // passes through unchanged.
                settings.molar_mass = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseStableCriteriaParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out EStabilityCriteria stabilityCriteriaEnum))
            {
                settings.stability_criteria = stabilityCriteriaEnum;
            }
        }

        private void ParseEndpointTimeParam(param param, ResultCalibrationSettings settings)
        {
            // NumberStyles.Any with the invariant culture accepts group separators and surrounding
            // whitespace. For example, " 1,200 " gives 1200. A fractional part is accepted only if
            // it is zero: "30.0" gives 30, while "30.5" or an out-of-range value fails and leaves
            // the field unset.
            if (param.Text?.Any() == true && long.TryParse(param.Text[0], NumberStyles.Any, CultureInfo.InvariantCulture, out long endpointTimeObj))
            {
                settings.endpoint_time = endpointTimeObj;
            }
        }

        private void ParseCalibrationModeParam(param param, ResultCalibrationSettings settings)
        {
            if (param.Text?.Any() == true && Enum.TryParse(param.Text[0], true, out ECalibrationMode calibrationModeEnum))
            {
                settings.calibration_mode = calibrationModeEnum;
            }
        }

        private void ParseCalibrationPointsParam(param param, ResultCalibrationSettings settings)
        {
            // Uses the same lenient integer rules as endpoint_time. For example, "3" gives 3
            // points and "3.0" also gives 3, while text such as "three" leaves the setting at its
            // default.
            if (param.Text?.Any() == true && long.TryParse(param.Text[0], NumberStyles.Any, CultureInfo.InvariantCulture, out long calibrationPointsObj))
            {
                settings.calibration_points = calibrationPointsObj;
            }
        }
    }
}
