/*
 * Turns the interval-reading records of a parsed result telegram into an array of
 * `ResultMeasureIntervalReading` objects on the shared `SevenDirectParsedData`. `Parse` walks the
 * items and keeps only records of the interval-reading type. Each parameter of such a record is
 * routed by name through a lookup table to a small setter, which fills one field of the current
 * reading. Input that is missing or fails to parse leaves the field as constructed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasureIntervalRecordParser
    {
        /// <summary>
        /// Maps a parameter name to the setter for it; the name lookup is case-sensitive, and names
        /// not in the table are skipped silently.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultMeasureIntervalReading>> paramParsingMap;

        internal MeasureIntervalRecordParser()
        {
            this.paramParsingMap = new Dictionary<string, Action<param, ResultMeasureIntervalReading>>()
            {
                { "index", ParseIndexParam },
                { "measurement_time", ParseMeasuremenTimeParam },
                { "measurement_value", ParseMeasurementValueParam },
                { "measurement_unit", ParseMeasureUnitParam },
                { "temperature_value", ParseTemperatureValueParam },
                { "temperature_unit", ParseTemperatureUnitParam },
            };
        }

        /// <summary>
        /// Readings keep the order of the input items and are not sorted by their index value. A
        /// reading is added even if none of its parameters were recognised or parsed. If a name
        /// appears twice in one record, the later value overwrites the earlier one.
        /// </summary>
        internal void Parse(IEnumerable<item> resultItems, SevenDirectParsedData parsedData)
        {
            var intervalReadings = new List<ResultMeasureIntervalReading>();

            foreach (var item in resultItems)
            {
                // The record type is compared ignoring case, so "resultmeasureintervalreading"
                // also matches; other record types in the same item list are ignored.
                if (item.@record.type.Equals("ResultMeasureIntervalReading", StringComparison.OrdinalIgnoreCase))
                {
                    var reading = new ResultMeasureIntervalReading();
                    foreach(var param in item.@record.paramlist)
                    {
                        var paramName = param.name;
                        if (this.paramParsingMap.ContainsKey(paramName))
                        {
                            this.paramParsingMap[paramName]?.Invoke(param, reading);
                        }
                    }

                    intervalReadings.Add(reading);
                }
            }

            // When no readings are found, only the flag is cleared; any `interval_readings` array
            // already on `parsedData` is left as it was.
            if (intervalReadings.Any())
            {
                parsedData.HasIntervalMeasurements = true;
                parsedData.MeasurementData.interval_readings = intervalReadings.ToArray();
            }
            else
            {
                parsedData.HasIntervalMeasurements = false;
            }
        }

        /// <summary>
        /// Only the first text entry is read. `NumberStyles.Any` with the invariant culture accepts
        /// forms such as "1,234" (giving 1234) or "12.0" (giving 12), but "12.5" fails because a
        /// long cannot hold a fraction.
        /// </summary>
        private void ParseIndexParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true && 
                long.TryParse(s: param.Text[0], 
                                   style: NumberStyles.Any, 
                                   provider: CultureInfo.InvariantCulture, 
                                   result: out var index))
            {
                reading.index = index;
            }
        }

        private void ParseMeasuremenTimeParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true &&
                long.TryParse(s: param.Text[0], 
                                   style: NumberStyles.Any, 
                                   provider: CultureInfo.InvariantCulture, 
                                   result: out var measurementTime))
            {
                reading.measurement_time = measurementTime;
            }
        }

        /// <summary>
        /// The value is kept as the raw text inside a `decfloat`, with no numeric check here.
        /// </summary>
        private void ParseMeasurementValueParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.measurement_value = new decfloat() { Value = param.Text[0] };
            }
        }

        /// <summary>
        /// Case-insensitive enum parsing also accepts a plain numeric string such as "3", even if
        /// no named unit has that value.
        /// </summary>
        private void ParseMeasureUnitParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true &&
                Enum.TryParse(param.Text[0], ignoreCase: true, out ECommonUnit commonUnit))
            {
                reading.measurement_unit = commonUnit;
            }
        }

        private void ParseTemperatureValueParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true)
            {
                reading.temperature_value = new decfloat() { Value = param.Text[0] };
            }
        }

        private void ParseTemperatureUnitParam(param param, ResultMeasureIntervalReading reading)
        {
            if (param.Text?.Any() == true &&
                Enum.TryParse(param.Text[0], ignoreCase: true, out ECommonUnit commonUnit))
            {
                reading.temperature_unit = commonUnit;
            }
        }
    }
}
