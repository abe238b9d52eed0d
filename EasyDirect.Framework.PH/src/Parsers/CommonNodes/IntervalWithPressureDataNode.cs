/*
 * Turns one interval line into a new MeasurementInstrumentData appended to
 * parsedData.IntervalDatas, creating the list on first use. The line carries a reading, a
 * temperature, ATC or MTC mode, barometric pressure and compensation text; a line that does not
 * match yields an EmptyNode.
 */
using System;
using System.Collections.Generic;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class IntervalWithPressureDataNode : BaseNode
    {
        /// <summary>
        /// The reading may also be a run of dashes. The unit needs at least two characters from the
        /// listed set, spaces included, and the temperature unit is ø or ° followed by C or F.
        /// </summary>
        const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)\s*(?<PRESSURE>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<PRESSURE_UNIT>(?i:mbar)|(?i:hpa)|(?i:torr)|(?i:atm)|(?i:mmhg))\s+(?<COMP>.*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, IntervalDataRegex, out var matcheDataCollection))
            {
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 9)
                {
                    parsedData.IntervalDatas ??= new List<MeasurementInstrumentData>();
                    var data = new MeasurementInstrumentData
                    {
                        Result = matcheDataCollection.Get(1),
                        ResultUnit = matcheDataCollection.Get(2)?.Trim().Replace('`', '.')
                    };
                    data.Temperature = matcheDataCollection.Get(3);
                    data.TemperatureUnit = matcheDataCollection.Get(4);
                    data.TemperatureCaptureMode = matcheDataCollection.Get(5);
                    data.BarometricPressure = matcheDataCollection.Get(6);
                    data.BarometricUnit = matcheDataCollection.Get(7);
                    data.BarometricCompensation = matcheDataCollection.Get(8);
                    // The timestamp is the PC's local time when the line is parsed, not a time
                    // read from the line.
                    data.MeasurementDateTime = DateTime.Now;
                    parsedData.IntervalDatas.Add(data);
                    return NextNodeSelector();
                }
            }
            return new EmptyNode();
        }
    }
}
