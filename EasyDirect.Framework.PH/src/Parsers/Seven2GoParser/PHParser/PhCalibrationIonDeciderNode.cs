/*
 * Reads one line of pH calibration output. An ion line sets CalibrationData.IonType, and a buffer
 * line appends a new buffer set to parsedData.BufferValueSets. On a match the node continues with
 * NextNodeSelector, and any other line yields an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// PH Ion Decider node class.
    /// </summary>
    internal class PhCalibrationIonDeciderNode : BaseNode
    {
        #region Constants

        /// <summary>
        /// Regex Pattern to retrieve Ion element type.
        /// </summary>
        private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

        /// <summary>
        /// Matches buffer lines such as "B1: 4.01 pH" or "B2(auto): 7.00 pH", giving ID "1", value
        /// "4.01" and unit "pH". The ID is a single digit, the value may be an integer, a decimal
        /// or a form like "1.5e-3", and the unit may be empty.
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";

        #endregion Constants

        #region Methods

        /// <summary>
        /// Method to process the received resultant string st and return the resulting Node.
        /// </summary>
        /// <param name="receivedResult">Received string.</param>
        /// <param name="parsedData">Parsed data object.</param>
        /// <returns>base node object.</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection parsedValues;

            if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.TwoValue)
            {
                parsedData.CalibrationData.IonType = parsedValues.Get(TokenConstants.FirstValue);
                return NextNodeSelector.Invoke();
            }

            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.FourValue)
            {
                CalibrationInstrumentData calibrationInstrumentData = new CalibrationInstrumentData
                {
                    BufferStandardValue = parsedValues.Get(TokenConstants.SecondValue),
                    BufferStandardUnit = parsedValues.Get(TokenConstants.ThirdValue)
                };
                // The list is created on the first buffer line and each later buffer is appended
                // to it, so list order follows the order in which buffer lines arrive. The slope
                // node relies on this order when it looks up a buffer at its ID minus one.
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(calibrationInstrumentData);
                return NextNodeSelector.Invoke();
            }

            return new EmptyNode();
        }

        #endregion Methods
    }
}
