/*
 * Builds the resource part of a SevenDirect measurement from one XML record. Each param whose name
 * is in a fixed table goes to a handler that copies its first text value into a new
 * ResultMeasureResource. That object then replaces parsedData.MeasurementData.resource. Params
 * with unknown names are ignored, and fields whose param is absent or empty keep their default
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement
{
    internal class MeasureResourceRecordParser
    {
        /// <summary>
        /// Maps a param name to its handler; lookups are case-sensitive because the dictionary uses
        /// the default string comparer, so a name differing only in case is skipped.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultMeasureResource>> paramParsingMap;

        internal MeasureResourceRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultMeasureResource>>
            {
                { "sensor_id", ParseSensorIdParam },
                { "sensor_sn", ParseSensorSnrParam },
                { "last_calibration_date_time", ParseLastCalDateTimeParam },
                { "instrument_id", ParseInstrumentIdParam },
                { "instrument_sn", ParseInstrumentSnrParam },
                { "firmware_version", ParseFirmwareVersionParam },
            };
        }

        /// <summary>
        /// A fresh resource is built on every call, so nothing from an earlier record survives; if
        /// a name appears twice, the later param overwrites the earlier value.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            ResultMeasureResource resource = new ResultMeasureResource();

            foreach (var currentParam in resultRecord.paramlist)
            {
                string paramName = currentParam.name;
                if (paramParsingMap.ContainsKey(paramName))
                {
                    paramParsingMap[paramName]?.Invoke(currentParam, resource);
                }
            }

            parsedData.MeasurementData.resource = resource;
        }

        /// <summary>
        /// Only the first text element is used; a null or empty Text leaves sensor_id unchanged,
        /// and the other string handlers below follow the same rule.
        /// </summary>
        void ParseSensorIdParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.sensor_id = param.Text[0];
            }
        }

        void ParseSensorSnrParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.sensor_sn = param.Text[0];
            }
        }

        /// <summary>
        /// Parses with invariant culture; text that does not parse leaves
        /// last_calibration_date_time at its default value instead of raising an error.
        /// </summary>
        void ParseLastCalDateTimeParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                if (DateTime.TryParse(param.Text[0], DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None,
                    out DateTime dateTime))
                {
                    resource.last_calibration_date_time = dateTime;
                }
            }
        }

        void ParseInstrumentIdParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_id = param.Text[0];
            }
        }

        void ParseInstrumentSnrParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_sn = param.Text[0];
            }
        }

        void ParseFirmwareVersionParam(param param, ResultMeasureResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.firmware_version = param.Text[0];
            }
        }
    }
}
