/*
 * Handles the per-buffer lines of a pH calibration report: the mV reading of a numbered buffer, a
 * numbered slope for segmented calibration, a single overall slope, and the ATC/MTC setting. The
 * patterns are tried in that order, and the first match updates the parsed data and advances via
 * NextNodeSelector; only a line that matches none returns a new EmptyNode. Numbered lines write
 * into BufferValueSets by index, so they rely on those sets already existing. When the index is
 * out of range, the line is still accepted but nothing is stored.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    using System;
    using System.Globalization;
    using System.Linq;

    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The result decision node.
    /// </summary>
    internal class PhCalibrationResultSlopeDeciderNode : BaseNode
    {
        /// <summary>
        /// The result regex string.
        /// </summary>
        private const string ResultRegex = @"^(?<RESULT_MV1>(?i:mv\s*(?<ID>\d)))\s*(?<VALUE>[-]*[0-9]+)\s*(?<UNIT>[^\d]*)";

        /// <summary>
        /// The slope percentage regex string.
        /// </summary>
        private const string SlopePercentageRegex = @"^(?<SLOPE>(?i:Slope))\s+(?<VALUE>[0-9]+)\s*(?<UNIT>[^\d]*)$";

        /// <summary>
        /// The slope regex string.
        /// </summary>
        private const string SlopeRegex = @"^(?<SLOPE1>(?i:Slope\s*(?<ID>\d)(?!\d)))\s*(?<VALUE>[0-9]+)\s*(?<UNIT>[^\d]*)$";

        /// <summary>
        /// The temperature calibration capture regex string.
        /// </summary>
        private const string TemperatureCaptureRegex = @"^(?<ATC_MTC>(?i:ATC/MTC))\s*(?<VALUE>[A-Z]+)$";

        /// <summary>
        /// The process and return next node.
        /// </summary>
        /// <param name="receivedResult">
        /// The received result.
        /// </param>
        /// <param name="parsedData">
        /// The parsed data.
        /// </param>
        /// <returns>
        /// The <see cref="BaseNode"/>.
        /// </returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The mV pattern has no end anchor, so only the start of the line has to fit it. Its
            // value is a whole number with optional leading minus signs.
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 4)
            {
                // Buffer numbers are one-based here, so "mV 1 -120 mV" gives indexId 0 and writes
                // to the first buffer set.
                var indexId = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (indexId >= 0
                    && parsedData.BufferValueSets != null
                    && parsedData.BufferValueSets.Count > indexId
                    && parsedData.BufferValueSets.ElementAt(indexId) != null)
                {
                    // Entry 2 is the value and entry 3 the unit, because entry 1 is the buffer
                    // digit.
                    parsedData.BufferValueSets.ElementAt(indexId).CellConstanstResultmV = nameValueCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(indexId).CellConstanstResultmVUnit = nameValueCollection.Get(3);
                }

                return NextNodeSelector();
            }

            // SlopeRegex is tried after the mV pattern but before SlopePercentageRegex; its ID is
            // a single digit not followed by another digit, so "Slope 95 %" falls through to the
            // percentage pattern.
            if (RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 4)
            {
                // The digit is used without subtracting one, so "Slope 1 98 %" gives indexId 1 and
                // writes to the second buffer set, while "Slope 0" reaches the first.
                var indexId = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture);
                if (indexId >= 0
                    && parsedData.BufferValueSets != null
                    && parsedData.BufferValueSets.Count > indexId
                    && parsedData.BufferValueSets.ElementAt(indexId) != null)
                {
                    // The calibration mode is set only when the index is in range. Both the slope
                    // fields and the slope-percentage fields receive the same value and unit.
                    parsedData.CalibrationData.CalibrationMode = "Segmented";
                    parsedData.BufferValueSets.ElementAt(indexId).SlopePercentage = nameValueCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(indexId).SlopePercentageUnit = nameValueCollection.Get(3);
                    parsedData.BufferValueSets.ElementAt(indexId).Slope = nameValueCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(indexId).SlopeUnit = nameValueCollection.Get(3);
                }

                return NextNodeSelector();
            }

            if (RegexParser.ParseReceivedResult(receivedResult, SlopePercentageRegex, out nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 3)
            {
                // With no number to select a set, the overall slope goes to the last buffer set. A
                // null or empty list leaves the data unchanged, but the line is still accepted.
                if (parsedData.BufferValueSets != null
                    && parsedData.BufferValueSets.Count > 0
                    && parsedData.BufferValueSets.Last() != null)
                {
                    parsedData.BufferValueSets.Last().SlopePercentage = nameValueCollection.Get(1);
                    parsedData.BufferValueSets.Last().SlopePercentageUnit = nameValueCollection.Get(2);
                    parsedData.BufferValueSets.Last().Slope = nameValueCollection.Get(1);
                    parsedData.BufferValueSets.Last().SlopeUnit = nameValueCollection.Get(2);
                }

                return NextNodeSelector();
            }

            // ATC/MTC must be followed by upper-case letters only, as in "ATC/MTC ATC"; entry 1
            // holds that mode.
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCaptureRegex, out nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 2)
            {
                parsedData.CalibrationData.TemperatureCaptureMode = nameValueCollection.Get(1);
                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
