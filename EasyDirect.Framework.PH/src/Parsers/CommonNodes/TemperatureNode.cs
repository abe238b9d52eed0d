/*
 * Parses a plain temperature line such as '25.0 °C ATC'. It writes the value, unit and ATC/MTC
 * mode to both the calibration and measurement records, so they report the same temperature. Other
 * lines return an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;

    class TemperatureNode : BaseNode
    {
        /// <summary>
        /// A decimal part is required, and ø is accepted as well as ° before C or F.
        /// </summary>
        private const string TemperatureRegex = @"^(?<TEMP>^)(?<DATA>[+-]?\d+[\.,]\d+)\s*(?<UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>ATC|MTC)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 4)
            {
                parsedData.CalibrationData.Temperature = parsedData.MeasurementData.Temperature = dataCollection.Get(1);
                parsedData.CalibrationData.TemperatureUnit = parsedData.MeasurementData.TemperatureUnit = dataCollection.Get(2);
                parsedData.CalibrationData.TemperatureCaptureMode = parsedData.MeasurementData.TemperatureCaptureMode = dataCollection.Get(3);
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
