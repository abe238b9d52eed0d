/*
 * Parses one interval reading line holding a value, a unit, a temperature, a temperature unit and
 * an ATC/MTC mode. It appends the reading as a new MeasurementInstrumentData to the parsed data's
 * interval list. Each matching line adds one entry, so repeated lines build up the series. A line
 * that does not match returns an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using EasyDirect.PH.BusinessObjects;

    class IntervalDataNode : BaseNode
    {
        /// <summary>
        /// Example: '7.01pH 25.0°C ATC' gives value 7.01, unit 'pH ' (the space is inside the unit
        /// class), temperature 25.0, '°C' and ATC. The unit needs at least two characters.
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, IntervalDataRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 6)
            {
                // The list is created lazily on the first reading.
                if(parsedData.IntervalDatas == null)
                {
                    parsedData.IntervalDatas = new List<MeasurementInstrumentData>();
                }

                MeasurementInstrumentData intervalData = new MeasurementInstrumentData();
                intervalData.Result = dataCollection.Get(1);
                var unit = dataCollection.Get(2);
                if (unit != null)
                {
                    // Trimming drops the trailing space that the unit pattern can capture before
                    // the temperature.
                    intervalData.ResultUnit = unit.Trim().Replace('`', '.');
                }

                intervalData.Temperature = dataCollection.Get(3);
                intervalData.TemperatureUnit = dataCollection.Get(4);
                intervalData.TemperatureCaptureMode = dataCollection.Get(5);
                // The pattern has no time field, so each reading is stamped with the local clock
                // at the moment it is parsed.
                intervalData.MeasurementDateTime = DateTime.Now;
                parsedData.IntervalDatas.Add(intervalData);
                return this.NextNodeSelector();
            }
            
            return new EmptyNode();
        }
    }
}
