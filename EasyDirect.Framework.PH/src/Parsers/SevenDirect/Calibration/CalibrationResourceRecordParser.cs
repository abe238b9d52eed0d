/*
 * Copies the sensor and instrument identifiers, serial numbers and firmware version from a record
 * into a ResultCalibrationResource. The result is stored on the parsed data's
 * CalibrationData.resource. Each param is routed by its name to a handler that copies its first
 * text value as-is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration
{
    internal class CalibrationResourceRecordParser
    {
        /// <summary>
        /// Keys match param names case-sensitively; any other name, including one that differs only
        /// in case, is ignored.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultCalibrationResource>> paramParsingMap;

        internal CalibrationResourceRecordParser()
        {
            this.paramParsingMap = new Dictionary<string, Action<param, ResultCalibrationResource>>
            {
                { "sensor_id", this.ParseSensorIdParam },
                { "sensor_sn", this.ParseSensorSnrParam },
                { "instrument_id", this.ParseInstrumentIdParam },
                { "instrument_sn", this.ParseInstrumentSnrParam },
                { "firmware_version", this.ParseFirmwareVersionParam }
            };
        }

        /// <summary>
        /// Each call builds a new resource object and replaces the previous one, so fields absent
        /// from this record do not carry over from an earlier call.
        /// </summary>
        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            var resource = new ResultCalibrationResource();
            foreach (var param in resultRecord.paramlist)
            {
                string id = param.name;
                if (paramParsingMap.ContainsKey(id))
                {
                    paramParsingMap[id]?.Invoke(param, resource);
                }
            }
            parsedData.CalibrationData.resource = resource;
        }

        private void ParseSensorIdParam(param param, ResultCalibrationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                // Only the first text value is kept, and a param with no text leaves sensor_id
                // unset. The four handlers below behave the same way.
                resource.sensor_id = param.Text[0];
            }
        }

        private void ParseSensorSnrParam(param param, ResultCalibrationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.sensor_sn = param.Text[0];
            }
        }

        private void ParseInstrumentIdParam(param param, ResultCalibrationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_id = param.Text[0];
            }
        }

        private void ParseInstrumentSnrParam(param param, ResultCalibrationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_sn = param.Text[0];
            }
        }

        private void ParseFirmwareVersionParam(param param, ResultCalibrationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.firmware_version = param.Text[0];
            }
        }
    }
}
