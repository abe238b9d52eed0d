/*
 * Parses a numbered calibration temperature line such as 'Temp2: 24.8 °C ATC'. It stores the
 * temperature, unit and ATC/MTC mode on the buffer set named by the digit, counting from one.
 * Unlike the pressure node, a match always advances even when that buffer set is absent. Only a
 * line that does not match returns an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    class TemperatureCalibrationNode : BaseNode
    {
        /// <summary>
        /// The temperature needs a decimal part, and the line must end with ATC or MTC.
        /// </summary>
        private const string TemperatureCalibrationRegex = @"^(?<TEMP1>Temp[.]?(?<ID>\d):)\s*(?<DATA>[+-]?\d+[\.,]\d+)\s*(?<UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>ATC|MTC)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCalibrationRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 5)
            {
                var bufferNumber = System.Convert.ToInt32(dataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (bufferNumber >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferNumber && parsedData.BufferValueSets.ElementAt(bufferNumber) != null)
                {
                    parsedData.BufferValueSets.ElementAt(bufferNumber).Temperature = dataCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).TemperatureUnit = dataCollection.Get(3);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).TemperatureCaptureMode = dataCollection.Get(4);
                }

                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
