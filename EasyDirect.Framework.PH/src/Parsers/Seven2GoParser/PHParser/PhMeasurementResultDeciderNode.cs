namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    using System.Collections.Specialized;
    using System.Linq;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// PH measurement Decider node class.
    /// </summary>
    internal class PhMeasurementResultDeciderNode : BaseNode
    {
        #region Constants

        /// <summary>
        /// Regex Pattern to retrieve Result, Result unit.
        /// </summary>
        private const string ResultRegex = "^(?<RESULT>^)(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)\\s*(?<UNIT>\\D+)$";

        /// <summary>
        /// Regex Pattern to retrieve Ion element type.
        /// </summary>
        private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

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

            // Either a numeric value or a run of dashes, shown when there is no reading, is
            // followed by unit text.
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.ThreeValue)
            {
                // Only a known pH, mV or relative-mV unit is taken as is; any other text, such as
                // an ion line, is handled in the branch below.
                if (this.IsValidResult(parsedValues.Get(TokenConstants.SecondValue).Trim()))
                {
                    parsedData.MeasurementData.Result = parsedValues.Get(TokenConstants.FirstValue);
                    // A backtick in the unit text is replaced by a dot.
                    parsedData.MeasurementData.ResultUnit = parsedValues.Get(TokenConstants.SecondValue).Trim().Replace('`', '.');
                }
                else
                {
                    // measurement data for Ion: Ion 1 300.7mV
                    string[] strArrayResult = receivedResult.Split(' ');
                    // Fewer than two space-separated tokens leaves the result unset, but the line
                    // is still treated as consumed.
                    if (strArrayResult.Length >= TokenConstants.TwoValue)
                    {
                        parsedData.MeasurementData.Result = strArrayResult[0];
                        parsedData.MeasurementData.ResultUnit = strArrayResult[1].Trim().Replace('`', '.');
                    }
                }

                return NextNodeSelector.Invoke();
            }
            else
            {
                // The Ion pattern is tried only after the result pattern fails, so an "Ion:" line
                // ending in a digit is never read as a result.
                if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.TwoValue)
                {
                    parsedData.MeasurementData.IonType = parsedValues.Get(TokenConstants.FirstValue);
                    return NextNodeSelector.Invoke();
                }
            }

            return new EmptyNode();
        }

        /// <summary>
        /// Determines whether the Result contains valid values.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns><c>true</c> if [is valid result] [the specified result]; otherwise, <c>false</c>.</returns>
        private bool IsValidResult(string result)
        {
            // The match is exact and case-sensitive against each unit list, so the caller trims
            // the unit first.
            if (ParserTokenConstants.UnitsForpH.Any(result.Equals))
            {
                return true;
            }

            if (ParserTokenConstants.UnitsFormV.Any(result.Equals))
            {
                return true;
            }

            if (ParserTokenConstants.UnitsForRelativemV.Any(result.Equals))
            {
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}
