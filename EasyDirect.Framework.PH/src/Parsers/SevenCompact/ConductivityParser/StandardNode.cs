namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;

    using CommonNodes;

    /// <summary>
    ///     Class used to describe the standard node in the response.
    /// </summary>
    internal class StandardNode : BaseNode
    {
        #region Constants

        /// <summary>
        /// Matches a standard value of any form (decimal, exponent, integer or dashes), then
        /// optional spaces, then a unit made of any characters except digits, up to the end of the
        /// line.
        /// </summary>
        private const string StandardRegex = @"^(?<STANDARD>^)(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)\s*(?<UNIT>\D+)$";

        #endregion Constants

        #region Methods

        /// <summary>
        ///     Method used to process and return the next node in the tree.
        /// </summary>
        /// <param name="receivedResult"> The received result from the instrument. </param>
        /// <param name="parsedData"> Used to store the information that the specific parser is interested in. </param>
        /// <returns> Next instrument node in the tree. </returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection matchedpatterns;
            var success = RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out matchedpatterns);
            if (success)
            {
                // The match is expected to yield at least three groups. Group 1 is the value and
                // group 2 is the unit.
                if (matchedpatterns != null && matchedpatterns.Count >= 3)
                {
                    if (this.IsValidStandard(matchedpatterns.Get(2).Trim()))
                    {
                        parsedData.CalibrationData.Standard = matchedpatterns.Get(1);
                        // A backtick in the unit is replaced with a dot.
                        parsedData.CalibrationData.StandardUnit = matchedpatterns.Get(2).Trim().Replace('`', '.');
                    }
                    else
                    {
                        // If the unit is not a known conductivity unit, the line is split on
                        // spaces, and the first two tokens are taken as the value and the unit.
                        var splitRecepts = receivedResult.Split(' ');
                        if (splitRecepts.Length >= 2)
                        {
                            parsedData.CalibrationData.Standard = splitRecepts[0];
                            parsedData.CalibrationData.StandardUnit = splitRecepts[1].Trim().Replace('`', '.');
                        }
                    }

                    return this.NextNodeSelector();
                }
            }
            else if (receivedResult.Equals("Saturated NaCl", StringComparison.Ordinal))
            {
                parsedData.CalibrationData.Standard = receivedResult;
                // A saturated NaCl standard has no number on its line, so the unit is set to
                // mS/cm.
                parsedData.CalibrationData.StandardUnit = "mS/cm";
                return this.NextNodeSelector();
            }
            else if (receivedResult.Equals("Enter Cell Constant", StringComparison.Ordinal))
            {
                // The conductivity constant node reads this flag to skip the endpoint and
                // temperature lines.
                parsedData.CalibrationUnit = receivedResult;
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }

        private bool IsValidStandard(string result)
        {
            // The comparison is exact and case-sensitive, against the normal units and then the
            // special ones.
            if (ParserTokenConstants.UnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }

            if (ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}
