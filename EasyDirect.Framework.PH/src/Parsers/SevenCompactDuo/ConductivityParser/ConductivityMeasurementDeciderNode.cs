using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System.Collections.Specialized;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.ConductivityParser
{
    /// <summary>
    /// This class is used for checking Measurement during Asymmetry potential during measurement
    /// </summary>
    internal class ConductivityMeasurementDeciderNode : BaseNode
    {
        /// <summary>
        /// Total disolved solid regular expression
        /// </summary>
        private const string TdsRegex = "^(?<TDS>(?i:TDS Factor:))\\s*" + "(?<VALUE>\\d+(?:[\\.,]\\d+)?)";

        /// <summary>
        /// Icumse regular expression
        /// </summary>
        private const string IcumsaRegex = "^(?<ICUMSA>)" + "(?<VALUE>28\\s?g|5\\s?g)$";

        /// <summary>
        /// Reference temperature regular expression
        /// </summary>
        private const string ReferenceTemperatureRegex = "^(?<REF_TEMP>(?i:Ref.Temp.:))\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+)\\s*" + "(?<UNIT>.*)$";

        /// <summary>
        /// End point regular expression
        /// </summary>
        private const string EndPointRegex = "^(?<EP_FORMAT>)(?<EP>(?i:Manual)|(?i:Auto)|(?i:Timed))\\s+" + @"(?i:EP\s*)(?:\s*(?<STABILITY>(?i:Medium)|(?i:Strict)|(?i:Fast)))?";

        /// <summary>
        /// This method checks in receivedResult is having valid values and dwcides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection nameValueCollection;
            // The patterns are tried in order: TDS factor, ICUMSA, reference temperature,
            // endpoint. The first match wins.
            if (RegexParser.ParseReceivedResult(receivedResult, TdsRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 2)
                {
                    // Only the number is kept. Text after it is ignored because the TDS regex has
                    // no end anchor.
                    parsedData.MeasurementData.TdsFactor = nameValueCollection.Get(1);
                    return NextNodeSelector();
                }
            }

            // Only "28g", "28 g", "5g" and "5 g" match. The whole line must be one of these.
            if (RegexParser.ParseReceivedResult(receivedResult, IcumsaRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 2)
                {
                    parsedData.MeasurementData.Icumsa = nameValueCollection.Get(1);
                    return NextNodeSelector();
                }
            }

            // The reference temperature needs a decimal point or comma. A whole number such as "25
            // °C" does not match.
            if (RegexParser.ParseReceivedResult(receivedResult, ReferenceTemperatureRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    parsedData.MeasurementData.ReferenceTemperature = nameValueCollection.Get(1);
                    parsedData.MeasurementData.ReferenceTemperatureUnit = nameValueCollection.Get(2);

                    return NextNodeSelector();
                }
            }

            // The endpoint format must be Manual, Auto or Timed, followed by "EP". The stability
            // word after that is optional.
            if (RegexParser.ParseReceivedResult(receivedResult, EndPointRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    // Calibration and measurement get the same endpoint values from a single line.
                    parsedData.CalibrationData.EndpointFormat = parsedData.MeasurementData.EndpointFormat = nameValueCollection.Get(1);
                    parsedData.CalibrationData.EndpointCriteria = parsedData.MeasurementData.EndpointCriteria = nameValueCollection.Get(2);
                    parsedData.CalibrationData.Stability = parsedData.MeasurementData.Stability = nameValueCollection.Get(2);

                    return NextNodeSelector();
                }
            }

            // Lines that match none of these patterns end the chain.
            return new EmptyNode();
        }
    }
}
