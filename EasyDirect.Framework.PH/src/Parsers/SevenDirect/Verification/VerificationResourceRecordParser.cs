/*
 * Reads the resource record of a verification telegram into a new ResultVerificationResource,
 * using a table that maps parameter names to handlers. The sensor and instrument identifiers,
 * serial numbers and firmware version are copied as the first text element of their parameters.
 * When the loop ends, the object replaces parsedData.VerificationData.resource.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Verification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

    internal class VerificationResourceRecordParser
    {
        /// <summary>
        /// Unknown parameter names are skipped. A listed parameter with no text leaves its field
        /// null.
        /// </summary>
        private readonly Dictionary<string, Action<param, ResultVerificationResource>> paramParsingMap;

        internal VerificationResourceRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, ResultVerificationResource>>
            {
                { "sensor_id", ParseSensorIdParam },
                { "sensor_sn", ParseSensorSnrParam },
                { "instrument_id", ParseInstrumentIdParam },
                { "instrument_sn", ParseInstrumentSnrParam },
                { "firmware_version", ParseFirmwareVersionParam },
            };
        }

        internal void Parse(record resultRecord, SevenDirectParsedData parsedData)
        {
            // A new object is built for each record, so repeated resource records do not merge.
            // The last one wins.
            var resultResource = new ResultVerificationResource();
            foreach (param param in resultRecord.paramlist)
            {
                string name = param.name;
                if (paramParsingMap.ContainsKey(name))
                {
                    paramParsingMap[name]?.Invoke(param, resultResource);
                }
            }

            // The converter reads firmware_version from this object for every range check, and it
            // refuses to convert at all if the resource section is null.
            parsedData.VerificationData.resource = resultResource;
        }

        private void ParseSensorIdParam(param param, ResultVerificationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.sensor_id = param.Text[0];
            }
        }

        private void ParseSensorSnrParam(param param, ResultVerificationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.sensor_sn = param.Text[0];
            }
        }

        private void ParseInstrumentIdParam(param param, ResultVerificationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_id = param.Text[0];
            }
        }

        private void ParseInstrumentSnrParam(param param, ResultVerificationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                resource.instrument_sn = param.Text[0];
            }
        }

        private void ParseFirmwareVersionParam(param param, ResultVerificationResource resource)
        {
            if (param.Text?.Any() == true)
            {
                // The version is kept as raw text and is not validated here.
                resource.firmware_version = param.Text[0];
            }
        }
    }
}
