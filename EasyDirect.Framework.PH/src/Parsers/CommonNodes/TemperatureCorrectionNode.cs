/*
 * Reads the temperature correction setting: either a value followed by 'Linear', or one of 'Off',
 * 'Non-linear' or 'Pure Water' on its own. With three or more entries, the first two are joined by
 * a space. With two entries, only entry 1 is kept. Lines that do not match return an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;

    class TemperatureCorrectionNode : BaseNode
    {
        /// <summary>
        /// Both alternatives fill the same COEFF group name.
        /// </summary>
        private const string TemperatureCorrectionRegex = @"^(?<TEMP_CORR>)(?:(?<VALUE>[+-]?\d+\.\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+.*)(?<COEFF>(?i:Linear))|(?<COEFF>(?i:Off|Non-linear|Pure Water)))$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCorrectionRegex, out dataCollection) && dataCollection != null)
            {
                if(dataCollection.Count >= 3)
                {
                    parsedData.MeasurementData.TemperatureCorrection = dataCollection.Get(1) + " " + dataCollection.Get(2);
                }
                else if(dataCollection.Count >= 2)
                {
                    parsedData.MeasurementData.TemperatureCorrection = dataCollection.Get(1);
                }

                return this.NextNodeSelector();
            }
            
            return new EmptyNode();
        }
    }
}
