/*
 * Builds the verification settings from one settings record and stores them on the shared parsed
 * data. Parse sends each parameter through a name-to-handler table, and each handler writes the
 * first text value, converted where needed, onto one settings object. The
 * verification_buffer_standard handler opens the nested record it carries, creates a
 * MethodBufferStandardRecord on the settings, and runs that record's parameters through the same
 * table. As a result, group_name and record_name land on the buffer record, while nested values
 * such as molar_mass and ion_type land on the settings object itself. The finished object is
 * assigned to parsedData.VerificationData.settings.
 */
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    internal class VerificationSettingsRecordParser
    {
        /// <summary>
        /// One table serves both the top-level record and the nested buffer standard record, so a
        /// name registered here is honored at either level.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultVerificationSettings>> paramParsingMap;

        internal VerificationSettingsRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultVerificationSettings>>()
            {
                { "method_id", ParseMethodIdParam },
                { "temperature_capture", ParseTemperatureCaptureParam },
                { "endpoint_type", ParseEndPointTypeParam },
                { "verification_buffer_standard", ParseVerificationBufferParam },

                // PARAMETERS OF 'VERIFICATION BUFFER STANDARD' SECTION
                { "group_name", ParseGroupParam },
                { "record_name", ParseRecordParam },
                { "ion_type", ParseIonTypeParam },
                { "molar_mass", ParseMolarMassParam},
                { "ion_charge", ParseIonChargeParam},
                { "reference_sample_value", ParseReferenceSampleValueParam},
                { "reference_sample_unit", ParseReferenceSampleUnitParam},

                { "verification_criteria", ParseVerificationCriteriaParam },
                { "verification_criteria_unit", ParseVerificationCriteriaUnitParam },
            };
        }

        /// <summary>
        /// Parameters are handled in document order: a repeated name overwrites the earlier value,
        /// and unknown names are skipped. parsedData.VerificationData must be non-null before this
        /// is called.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            var settings = new ResultVerificationSettings();

            foreach (var param in resultRecord.paramlist)
            {
                var parameterName = param.name;

                if (!paramParsingMap.ContainsKey(parameterName))
                {
                    continue;
                }

                var parsingBehavior = paramParsingMap[parameterName];
                parsingBehavior?.Invoke(param, settings);
            }

            parsedData.VerificationData.settings = settings;
        }

        private void ParseMethodIdParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Kept as raw text; only the first text entry is used.
                settings.method_id = param.Text[0];
            }
        }

        private void ParseTemperatureCaptureParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Enum names match without regard to case. Text that matches no name leaves the
                // field unchanged.
                if (Enum.TryParse(param.Text[0], true, out ETemperatureCapture eTempCapt))
                {
                    settings.temperature_capture = eTempCapt;
                }
            }
        }

        private void ParseEndPointTypeParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out EEndpointType eEndpointType))
                {
                    settings.endpoint_type = eEndpointType;
                }
            }
        }

        /// <summary>
        /// Parsing behaviour for the ion_type element
        /// </summary>
        /// <param name="param">The parsed XML parameter</param>
        /// <param name="settings">The result verification settings</param>
        private void ParseIonTypeParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out EIonType eIonType))
                {
                    settings.ion_type = eIonType;
                }
            }
        }

        /// <summary>
        /// Parsing behaviour for the ion_charge element
        /// </summary>
        /// <param name="param">The parsed XML parameter</param>
        /// <param name="settings">The result verification settings</param>
        private void ParseIonChargeParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out EIonCharge eIonCharge))
                {
                    settings.ion_charge = eIonCharge;
                }
            }
        }


        private void ParseMolarMassParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Stored as raw text in the decfloat with no numeric validation here, so "58.44"
                // and "n/a" are both kept unchanged.
                settings.molar_mass = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseVerificationBufferParam(param param, ResultVerificationSettings settings)
        {
            // The buffer standard arrives as a child record in Items rather than as text, and only
            // the first item is looked at.
            if (param.Items?.Any() == true)
            {
                // The record type is compared ignoring case, so "methodbufferstandardrecord" also
                // qualifies. Any other type leaves verification_buffer_standard as it was.
                if(param.Items[0] is record recVerBuffStandard && recVerBuffStandard.type.Equals("MethodBufferStandardRecord", StringComparison.OrdinalIgnoreCase))
                {
                    // A new buffer record is created each time this handler runs, so a second
                    // buffer standard parameter discards the group and record names of the first.
                    settings.verification_buffer_standard = new MethodBufferStandardRecord();
                    // Re-enters the shared table, and the nested handlers receive the settings
                    // object, not the buffer record.
                    foreach (var param2 in recVerBuffStandard.paramlist)
                    {
                        var parameterName = param2.name;

                        if (!paramParsingMap.ContainsKey(parameterName))
                        {
                            continue;
                        }

                        var parsingBehavior = paramParsingMap[parameterName];
                        parsingBehavior?.Invoke(param2, settings);
                    }
                }
            }
        }

        private void ParseGroupParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Relies on verification_buffer_standard having been created by
                // ParseVerificationBufferParam, which is why this name is expected inside the
                // nested record.
                settings.verification_buffer_standard.group_name = param.Text[0];
            }
        }

        private void ParseRecordParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                settings.verification_buffer_standard.record_name = param.Text[0];
            }
        }

        private void ParseReferenceSampleValueParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Unlike group_name, this value is written to the settings object itself even
                // though it is read from the nested record.
                settings.reference_sample_value = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseReferenceSampleUnitParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit eRefSampleUnit))
                {
                    settings.reference_sample_unit = eRefSampleUnit;
                }
            }
        }

        private void ParseVerificationCriteriaParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Raw text is kept as-is, as for the other decfloat values.
                settings.verification_criteria = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseVerificationCriteriaUnitParam(param param, ResultVerificationSettings settings)
        {
            if (param.Text?.Any() == true)
            {
                // Uses ECommonUnit like reference_sample_unit, and matching ignores case.
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit eVerifCriteriaUnit))
                {
                    settings.verification_criteria_unit = eVerifCriteriaUnit;
                }
            }
        }
    }
}
