/*
 * Builds calibration point entries from a list of items and stores them as calibration_points on a
 * ResultCalibrationData. Parse keeps only items whose record type is ResultCalibrationPointData
 * and creates one point per such record. It fills each point by looking up every param's name in a
 * table of handlers. Each handler reads only the first text value of its param and leaves its
 * field untouched when that text is missing or cannot be converted. Units, endpoint type and end
 * time are converted, while the lot number and numeric readings are carried over as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationPointDataParser
    {
        /// <summary>
        /// Maps a param name to the handler that writes one field of a point; names with no entry
        /// are ignored.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultCalibrationPointData>> paramParsingMap;

        internal CalibrationPointDataParser()
        {
            this.paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationPointData>>
            {
                { "standard_unit", this.ParseStandardUnitParam },
                { "buffer_standard_lot_number", this.ParseBufferLotNumberParam },
                { "buffer_value_at_reference_temperature", this.ParseBufferReferenceParam },
                { "buffer_value_at_real_temperature", this.ParseBufferRealParam },
                { "raw_value", this.ParseRawValueParam },
                { "raw_value_unit", this.ParseRawValueUnitParam },
                { "temperature_value", this.ParseTemperatureValueParam },
                { "temperature_unit", this.ParseTemperatureUnitParam },
                { "endpoint_type", this.ParseEndPointTypeParam },
                { "measurement_end_time", this.ParseEndTimeParam }
            };
        }

        /// <summary>
        /// Points keep the order of the incoming items, and the record type is matched ignoring
        /// case.
        /// </summary>
        internal void Parse(IEnumerable<item> resultItems, ResultCalibrationData parsedData)
        {
            var resultPoints = new List<ResultCalibrationPointData>();
            foreach (var item in resultItems)
            {
                if (item.record.type.Equals("ResultCalibrationPointData", StringComparison.OrdinalIgnoreCase))
                {
                    var resultPoint = new ResultCalibrationPointData();
                    foreach (var param in item.record.paramlist)
                    {
                        string id = param.name;
                        if (paramParsingMap.ContainsKey(id))
                        {
                            paramParsingMap[id]?.Invoke(param, resultPoint);
                        }
                    }
                    resultPoints.Add(resultPoint);
                }
            }

            // When no item qualifies, calibration_points is left as it was rather than set to an
            // empty array.
            if (resultPoints.Any())
            {
                parsedData.calibration_points = resultPoints.ToArray();
            }
        }

        private void ParseStandardUnitParam(param param, ResultCalibrationPointData resultData)
        {
            if(param.Text?.Any() == true)
            {
                // Enum.TryParse with ignoreCase true accepts member names in any case. It also
                // accepts numeric strings, even a number that matches no member. Any other text
                // leaves standard_unit unset.
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit unit))
                {
                    resultData.standard_unit = unit;
                }
            }
        }

        private void ParseBufferLotNumberParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.buffer_standard_lot_number = param.Text[0];
            }
        }
        
        private void ParseBufferReferenceParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                // The text is stored as the decfloat's Value with no numeric check here; the other
                // decfloat fields below follow the same rule.
                reading.buffer_value_at_reference_temperature = new decfloat { Value = param.Text[0] };
            }
        }
        
        private void ParseBufferRealParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.buffer_value_at_real_temperature = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseRawValueParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.raw_value = new decfloat { Value = param.Text[0] };
            }
        }
        
        private void ParseRawValueUnitParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                // Same conversion rule as for standard_unit.
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit unit))
                {
                    reading.raw_value_unit = unit;
                }
            }
        }

        private void ParseTemperatureValueParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.temperature_value = new decfloat { Value = param.Text[0] };
            }
        }

        private void ParseTemperatureUnitParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                if (Enum.TryParse(param.Text[0], true, out ECommonUnit unit))
                {
                    reading.temperature_unit = unit;
                }
            }
        }

        private void ParseEndPointTypeParam(param param, ResultCalibrationPointData reading)
        {
            if (param.Text?.Any() == true)
            {
                // Text that is neither an EEndpointType name nor a number leaves endpoint_type
                // unchanged.
                if (Enum.TryParse(param.Text[0], true, out EEndpointType endpointType))
                {
                    reading.endpoint_type = endpointType;
                }
            }
        }

        private void ParseEndTimeParam(param param, ResultCalibrationPointData resultData)
        {
            if (param.Text?.Any() == true)
            {
                // Parsing uses the invariant culture, so the result does not depend on the
                // machine's regional settings. With DateTimeStyles.None, a string carrying an
                // offset is converted to local time.
                if (DateTime.TryParse(param.Text[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime endTime))
                {
                    resultData.measurement_end_time = endTime;
                }
            }
        }
    }
}
