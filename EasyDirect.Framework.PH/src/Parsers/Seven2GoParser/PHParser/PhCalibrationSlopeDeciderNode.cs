/*
 * Reads one line of pH calibration output carrying a slope, a buffer or a standard, and tries the
 * patterns in that order. Buffer and standard lines each append a new entry to
 * parsedData.BufferValueSets. A plain slope line updates the last entry, and a slope line naming a
 * buffer pair updates the entry at that buffer's position. A match continues with
 * NextNodeSelector, while a line matching none of the patterns yields an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// PH Slope Decider node class.
    /// </summary>
    internal class PhCalibrationSlopeDeciderNode : BaseNode
    {
        #region Constants

        /// <summary>
        /// Matches lines such as "Slope: 98.5 %". The value part may be empty, so "Slope: %" also
        /// matches, with an empty slope.
        /// </summary>
        private const string SlopeRegex = "^(?<SLOPE_ABS>(?i:slope:))\\s*(?<SLOPEVAL>[+-]?\\d*[\\.,]\\d*|[+-]?\\d*)(?<Unit>.*)";

        /// <summary>
        /// Matches lines such as "S.(B1-B2): 98.5%". Only the second buffer digit is captured as
        /// ID, and any character may stand between the two buffer references.
        /// </summary>
        private const string SlopeBufferRegex = "^(?<SLOPE1>(?i:s[\\.,]\\([Bs]\\d.[Bs](?<ID>\\d)\\))):\\s+(?<VAL>[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)(?<UNIT>\\D+)$";
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";

        /// <summary>
        /// Matches "Standard 1: 12.5 mS/cm" or "Std 1: 12.5". The unit captured here is not used,
        /// because the standard branch takes its unit from parsedData.CalibrationUnit.
        /// </summary>
        private const string StandardRegex = "^(?<STD>^(?i:Standard|Std.)\\s?(?<ID>\\d):)\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]?\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)\\s*(?<UNIT>\\D*)$";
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

            if (RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= 3)
            {
                string slope = parsedValues.Get("SLOPEVAL").Trim();
                // With no buffer set yet, the slope is dropped and the line falls through to the
                // remaining patterns. A slope line matches none of them, so it ends in an
                // EmptyNode.
                if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
                {
                    parsedData.BufferValueSets.Last().Slope = slope;
                    parsedData.BufferValueSets.Last().SlopeUnit = parsedValues.Get(2);
                    return NextNodeSelector.Invoke();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, SlopeBufferRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.FourValue)
            {
                // For "S.(B1-B2): 98.5%" the ID is "2", which gives index 1, the second buffer set
                // added. An ID of "0" gives -1 and is rejected by the range check below.
                int bufferId = Convert.ToInt32(parsedValues.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (bufferId >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferId && parsedData.BufferValueSets.ElementAt(bufferId) != null)
                {
                    parsedData.BufferValueSets.ElementAt(bufferId).Slope = parsedValues.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferId).SlopeUnit = parsedValues.Get(3);
                }

                // A slope for a buffer that has not been recorded is skipped, but the line still
                // counts as handled.
                return NextNodeSelector.Invoke();
            }

            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.FourValue)
            {
                CalibrationInstrumentData calibrationInstrumentData = new CalibrationInstrumentData
                {
                    BufferStandardValue = parsedValues.Get(TokenConstants.SecondValue),
                    BufferStandardUnit = parsedValues.Get(TokenConstants.ThirdValue)
                };
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(calibrationInstrumentData);
                return NextNodeSelector.Invoke();
            }

            if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.FourValue)
            {
                CalibrationInstrumentData calibrationInstrumentData = new CalibrationInstrumentData
                {
                    BufferStandardValue = parsedValues.Get(TokenConstants.SecondValue),
                    BufferStandardUnit = parsedData.CalibrationUnit
                };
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
