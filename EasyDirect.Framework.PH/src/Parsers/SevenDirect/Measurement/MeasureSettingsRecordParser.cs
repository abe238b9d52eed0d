/*
 * Turns the settings record of a measurement telegram into a ResultMeasureSettings object. Parse
 * walks the record's parameter list and looks up each parameter name in a table built once in the
 * constructor. The matching handler converts the parameter's first text value and writes one
 * field. Names with no entry are skipped, and a value that fails to convert leaves the field as
 * the new object set it. When the walk ends, the object replaces the measurement settings on the
 * shared parsed data, and its interval flag is copied to the data's HasIntervalMeasurements.
 */
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasureSettingsRecordParser
    {
        /// <summary>
        /// Maps each parameter name to the handler that fills its field, using the default
        /// case-sensitive string comparer, so "Method_Id" would not match. Adding a setting needs
        /// both a handler method and an entry in this table.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultMeasureSettings>> paramParsingMap;

        internal MeasureSettingsRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultMeasureSettings>>()
            {
                {"method_id", ParseMethodIdParam},
                {"temperature_capture", ParseTemperatureCaptureParam},
                {"temperature_correction", ParseTemperatureCorrectionParam},
                {"relative_mv_offset", ParseRelativeMvOffsetParam},
                {"alpha_coefficient", ParseAlphaCoeffParam},
                {"reference_temperature", ParseRefTemperatureParam},
                {"tds_factor", ParseTdsFactorParam},
                {"endpoint_type", ParseEndPointTypeParam},
                {"stability_criteria", ParseStableCriteriaParam},
                {"endpoint_time", ParseEndpointTimeParam},
                {"ion_type", ParseIonTypeParam},
                {"molar_mass", ParseMolarMassParam},
                {"ion_charge", ParseIonChargeParam},
                {"interval_reading", ParseIntervalParam},
                {"interval_time", ParseIntervalTimeParam},
                {"conductivity_mode", ParseConductivityModeParam},
            };
        }

        /// <summary>
        /// Builds a fresh settings object on each call, so nothing from an earlier record carries
        /// over. If a name appears twice in the list, the later parameter overwrites the field.
        /// parsedData.MeasurementData must be non-null before this runs.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            var resultMeasureSettings = new ResultMeasureSettings();

            foreach (param param in resultRecord.paramlist)
            {
                var paramName = param.name;

                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(param, resultMeasureSettings);
                }
            }

            // Replaces the whole settings object, so a second settings record parsed into the same
            // data discards every field of the first.
            parsedData.MeasurementData.settings = resultMeasureSettings;
            // This assignment always runs. If the record had no interval_reading parameter, or its
            // text failed to parse, the flag gets the field's default instead of keeping an
            // earlier value.
            parsedData.HasIntervalMeasurements = resultMeasureSettings.interval_reading;
        }

        private void ParseMethodIdParam(param param, ResultMeasureSettings settings)
        {
            // Only the first text entry is used, and a null or empty Text array leaves method_id
            // unset. Every handler below follows the same guard.
            if (param.Text?.Any() ?? false)
            {
                settings.method_id = param.Text[0];
            }
        }

        private void ParseRelativeMvOffsetParam(param param, ResultMeasureSettings settings)
        {
            if (param.Text?.Any() ?? false)
            {
                // The raw text is stored as the value without any numeric check, so a malformed
                // number passes through as it is. The same holds for alpha_coefficient, tds_factor
                // and molar_mass.
                settings.relative_mv = new decfloat() { Value = param.Text[0] };
            }
        }

        private void ParseTemperatureCaptureParam(param param, ResultMeasureSettings settings)
        {
            // Enum names match case-insensitively. Enum.TryParse also accepts a numeric string,
            // even one with no named member, and stores that number. The other enum handlers
            // behave the same way.
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out ETemperatureCapture temperatueCapture))
            {
                settings.temperature_capture = temperatueCapture;
            }
        }

        private void ParseTemperatureCorrectionParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out ETemperatureCorrection temperatureCorrection))
            {
                settings.temperature_correction = temperatureCorrection;
            }
        }

        private void ParseAlphaCoeffParam(param param, ResultMeasureSettings settings)
        {
            if (param.Text?.Any() ?? false)
            {
                settings.alpha_coefficient = new decfloat() { Value = param.Text[0] };
            }
        }

        private void ParseRefTemperatureParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out ERefTemperatureC refTemperature))
            {
                settings.reference_temperature = refTemperature;
            }
        }

        private void ParseTdsFactorParam(param param, ResultMeasureSettings settings)
        {
            if (param.Text?.Any() ?? false)
            {
                settings.tds_factor = new decfloat() { Value = param.Text[0] };
            }
        }

        private void ParseEndPointTypeParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out EEndpointType endpointType))
            {
                settings.endpoint_type = endpointType;
            }
        }

        private void ParseIonTypeParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out EIonType ionType))
            {
                settings.ion_type = ionType;
            }
        }

        private void ParseIonChargeParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out EIonCharge ionCharge))
            {
                settings.ion_charge = ionCharge;
            }
        }

        private void ParseStableCriteriaParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out EStabilityCriteria stabilityCriteria))
            {
                settings.stability_criteria = stabilityCriteria;
            }
        }

        private void ParseEndpointTimeParam(param param, ResultMeasureSettings settings)
        {
            // NumberStyles.Any with the invariant culture accepts signs, whitespace and comma
            // group separators, so "1,000" yields 1000. A value outside the long range fails and
            // leaves endpoint_time unset.
            if ((param.Text?.Any() ?? false) && long.TryParse(param.Text[0], NumberStyles.Any, CultureInfo.InvariantCulture, out long endpointTime))
            {
                settings.endpoint_time = endpointTime;
            }
        }

        private void ParseMolarMassParam(param param, ResultMeasureSettings settings)
        {
            if (param.Text?.Any() ?? false)
            {
                settings.molar_mass = new decfloat() { Value = param.Text[0] };
            }
        }

        private void ParseIntervalParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && bool.TryParse(param.Text[0], out bool isInterval))
            {
                settings.interval_reading = isInterval;
            }
        }

        private void ParseIntervalTimeParam(param param, ResultMeasureSettings settings)
        {
            // Follows the same rules as endpoint_time: "1,000" gives 1000, and overflow leaves
            // interval_time unset.
            if ((param.Text?.Any() ?? false) && long.TryParse(param.Text[0], NumberStyles.Any, CultureInfo.InvariantCulture, out long intervalTime))
            {
                settings.interval_time = intervalTime;
            }
        }

        private void ParseConductivityModeParam(param param, ResultMeasureSettings settings)
        {
            if ((param.Text?.Any() ?? false) && Enum.TryParse(param.Text[0], true, out EConductivityMode conductivityMode))
            {
                settings.conductivity_mode = conductivityMode;
            }
        }
    }
}
