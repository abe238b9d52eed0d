/*
 * Reads an Offset: line and stores its value as the measurement's offset. When both the stored
 * result and the offset parse as numbers, it also sets the millivolt result to their sum with unit
 * mV.
 */
using System.Globalization;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class OffsetNode : BaseNode
    {
        const string OffsetRegex = @"^(?<OFFSET>(?i:Offset:))\s*(?<VALUE>[+-]?\d+[\.,]\d+)\s*(?<UNIT>\D+)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, OffsetRegex, out var matcheDataCollection))
            {
                // Only entry 1 is read, so two entries are enough.
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 2)
                {
                    parsedData.MeasurementData.OffsetForRelmV = matcheDataCollection.Get(1);
                    // Parsing uses the invariant culture with no thousands separator, so a comma
                    // decimal such as 1,5 fails and both millivolt fields are cleared; for
                    // example, result 100.5 and offset -2.25 give 98.25 mV.
                    if (double.TryParse(parsedData.MeasurementData.Result, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) &&
                        double.TryParse(parsedData.MeasurementData.OffsetForRelmV, NumberStyles.Float, CultureInfo.InvariantCulture, out var offset))
                    {
                        parsedData.MeasurementData.ResultInmV = (result + offset).ToString(CultureInfo.InvariantCulture);
                        parsedData.MeasurementData.ResultInmVUnit = "mV";
                    }
                    else
                    {
                        parsedData.MeasurementData.ResultInmV = string.Empty;
                        parsedData.MeasurementData.ResultInmVUnit = string.Empty;
                    }
                    return NextNodeSelector();
                }
            }
            return new EmptyNode();
        }
    }
}
