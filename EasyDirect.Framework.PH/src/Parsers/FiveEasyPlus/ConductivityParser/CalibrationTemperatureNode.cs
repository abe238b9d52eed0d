/*
 * Reads the conductivity calibration temperature line, such as "Temperature 25.0 °C", into the
 * calibration data's temperature value and unit, then advances via NextNodeSelector. A line that
 * does not match gives a new EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The calibration temperature node.
    /// </summary>
    internal class CalibrationTemperatureNode : BaseNode
    {
        /// <summary>
        /// The result regex string.
        /// </summary>
        private const string TemperatureRegex = @"^(?<TEMPERATURE>(?i:Temperature))\s+(?<VALUE>[0-9.]+)\s*(?<UNIT>[^\d]*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The value accepts only digits and dots, so a sign or a comma decimal separator makes
            // the line fail to match.
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureRegex, out var nameValueCollection)
                && nameValueCollection != null)
            {
                if (nameValueCollection.Count >= 3)
                {
                    parsedData.CalibrationData.Temperature = nameValueCollection.Get(1);
                    parsedData.CalibrationData.TemperatureUnit = nameValueCollection.Get(2);

                    return NextNodeSelector();
                }
            }

            return new EmptyNode();
        }
    }
}
