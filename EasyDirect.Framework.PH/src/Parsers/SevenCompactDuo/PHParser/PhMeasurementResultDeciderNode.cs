/*
 * Reads a measurement line into ParsedData.MeasurementData; the line is either a value with a unit
 * or an 'Ion:' line. For a value line, the unit is looked up in the conductivity, pH and mV unit
 * lists, and a hit also sets MeasurementMode to Conductivity or Ph. A unit found in no list is
 * still stored, but value and unit are then taken from a space split of the raw line instead of
 * the regex captures. The first match with enough captures returns NextNodeSelector(); otherwise
 * an EmptyNode is returned.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Specialized;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser
{
    /// <summary>
    /// This class is used for checking measurement result during measurement
    /// </summary>
    internal class PhMeasurementResultDeciderNode : BaseNode
    {
        /// <summary>
        /// Measurement result regex
        /// </summary>
        private const string ResultRegex = "^(?<RESULT>^)(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)\\s*" + "(?<UNIT>\\D+)$";
        /// <summary>
        /// Ion regular expression
        /// </summary>
        private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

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
            // The value may be a decimal, exponent or integer number, or only dashes, followed by
            // a unit without digits, for example '7.00 pH' or '--- pH'.
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    // IsValidResult both checks the unit and, when it is found, sets
                    // MeasurementMode, so the mode stays unchanged for a unit in no list.
                    if (IsValidResult(nameValueCollection.Get(2).Trim(), parsedData))
                    {
                        parsedData.MeasurementData.Result = nameValueCollection.Get(1);
                        // Any backtick in the unit is replaced by a period.
                        parsedData.MeasurementData.ResultUnit = nameValueCollection.Get(2).Trim().Replace('`', '.');
                    }
                    else
                    {
                        // The raw line is split on single spaces, and its first two tokens become
                        // value and unit; a line without a space, such as '5x', leaves Result and
                        // ResultUnit unchanged.
                        string[] splitResult = receivedResult.Split(new char[] { ' ' });
                        if (splitResult.Length >= 2)
                        {
                            parsedData.MeasurementData.Result = splitResult[0];
                            parsedData.MeasurementData.ResultUnit = splitResult[1].Trim().Replace('`', '.');
                        }
                    }

                    return NextNodeSelector();
                }
            }

            // Tried only after the result pattern fails or yields too few captures; the text after
            // 'Ion:' becomes the ion type.
            if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 2)
                {
                    parsedData.MeasurementData.IonType = nameValueCollection.Get(1);
                    return NextNodeSelector();
                }
            }


            return new EmptyNode();
        }

        /// <summary>
        /// Validte measurement results
        /// </summary>
        /// <param name="result">Received Result</param>
        /// <param name="parsedData">Parsed data</param>
        /// <returns>BOOL checks unit present in list else false.</returns>
        private bool IsValidResult(string result, ParsedData parsedData)
        {
            // The lists are checked in a fixed order: three conductivity lists, then pH, mV and
            // relative mV. The first list that contains the unit decides the mode.
            if (ParserTokenConstants.UnitsForCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return true;
            }
            else if (ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return true;
            }
            else if (ParserTokenConstants.UnitsForAshCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return true;
            }
            else if (ParserTokenConstants.UnitsForpH.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
                return true;
            }
            else if (ParserTokenConstants.UnitsFormV.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
                return true;
            }
            else if (ParserTokenConstants.UnitsForRelativemV.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
                return true;
            }

            return false;
        }
    }
}
