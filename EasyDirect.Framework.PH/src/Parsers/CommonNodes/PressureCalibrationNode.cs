/*
 * Parses a numbered barometric pressure line such as 'Baro1: 1013 mbar on' and stores the
 * pressure, unit and compensation text on the matching buffer set. The digit after 'Baro' counts
 * from one, so 'Baro1' targets the first set. A line that does not match, or names a set that does
 * not exist, returns an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    class PressureCalibrationNode : BaseNode
    {
        /// <summary>
        /// The pressure needs at least two digits, so '5 mbar' does not match. The unit matches in
        /// any case, and COMP takes the rest of the line.
        /// </summary>
        private const string PressureCalibrationRegex = @"^(?<BARO1>Baro[.]?(?<ID>\d):)\s*(?<PRESSURE>\d+\.?\d+?)\s*(?<UNIT>(?i:mbar)|(?i:hpa)|(?i:torr)|(?i:atm)|(?i:mmhg))\s+(?<COMP>.*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, PressureCalibrationRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 5)
            {
                // ID 0 becomes -1 and is rejected by the check below.
                var bufferNumber = System.Convert.ToInt32(dataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (bufferNumber >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferNumber && parsedData.BufferValueSets.ElementAt(bufferNumber) != null)
                {
                    parsedData.BufferValueSets.ElementAt(bufferNumber).BarometricPressure = dataCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).BarometricPressureUnit = dataCollection.Get(3);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).BarometricCompensation = dataCollection.Get(4);
                    return this.NextNodeSelector();
                }
            }

            return new EmptyNode();
        }
    }
}
