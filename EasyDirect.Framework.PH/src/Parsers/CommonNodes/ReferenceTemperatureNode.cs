/*
 * Parses a 'Ref.Temp.:' line into the measurement's reference temperature value and unit. For
 * example, 'Ref.Temp.: 25.0 °C' stores '25.0' and '°C'. Other lines return an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;


    class ReferenceTemperatureNode : BaseNode
    {
        /// <summary>
        /// The value must have a decimal part, so '25 °C' does not match.
        /// </summary>
        private const string ReferenceTemperatureRegex = @"^(?<REF_TEMP>(?i:Ref.Temp.:))\s*(?<VALUE>[+-]?\d+[\.,]\d+)\s*(?<UNIT>.*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, ReferenceTemperatureRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 3)
            {
                parsedData.MeasurementData.ReferenceTemperature = dataCollection.Get(1);
                parsedData.MeasurementData.ReferenceTemperatureUnit = dataCollection.Get(2);
                return this.NextNodeSelector();
            }
            
            return new EmptyNode();
        }
    }
}
