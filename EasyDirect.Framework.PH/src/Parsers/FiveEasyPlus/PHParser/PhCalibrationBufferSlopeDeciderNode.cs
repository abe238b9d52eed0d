/*
 * Consumes one calibration line per call, trying four patterns in a fixed order: buffer, numbered
 * slope, plain slope, then ATC/MTC capture mode. A match writes into ParsedData's buffer list or
 * calibration data and returns the selector's next node, which the parser's tree decides from that
 * data. A line matching none returns an empty node. The buffer list is created lazily by the
 * buffer and plain slope branches.
 */
using System;
using System.Globalization;
using System.Linq;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    internal class PhCalibrationBufferSlopeDeciderNode : BaseNode
    {
        #region Regex Constants

        private const string BufferRegex =
            "^(?<BUFFER>(?i:Buffer\\s*(?<ID>\\d)))\\s*(?<VALUE>[0-9.]+)\\s*(?<UNIT>[^\\d]*)$";

        private const string SlopePercentageRegex = "^(?<SLOPE>(?i:Slope))\\s+(?<VALUE>[0-9]+)\\s*(?<UNIT>[^\\d]*)$";
        private const string SlopeRegex = "^(?<SLOPE1>(?i:Slope\\s*(?<ID>\\d)))\\s+(?<VALUE>[0-9]+)\\s*(?<UNIT>[^\\d]*)$";
        /// <summary>
        /// The capture-mode value must be capital letters only.
        /// </summary>
        private const string TemperatureCaptureRegex = "^(?<ATC_MTC>(?i:ATC/MTC))\\s*(?<VALUE>[A-Z]+)$";

        #endregion

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out var parsedCollection) &&
                parsedCollection != null &&
                parsedCollection.Count >= 4)
            {
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                }
                // IDs on the line are one-based and become zero-based indexes, so "Buffer 2" gives
                // 1. When the list is no longer than that index, the new entry is appended at the
                // end rather than placed at the index. For example, "Buffer 3" on an empty list
                // becomes element 0.
                var bufferID = Convert.ToInt32(parsedCollection.Get("ID").Trim(), CultureInfo.InvariantCulture)-1;
                if (parsedData.BufferValueSets.Count <= bufferID)
                {
                    var newBuffer = new CalibrationInstrumentData() { BufferStandardValue = parsedCollection.Get(2), BufferStandardUnit = parsedCollection.Get(3) };
                    parsedData.BufferValueSets.Add(newBuffer);
                }
                else if (bufferID < 0 || parsedData.BufferValueSets.Count <= bufferID || parsedData.BufferValueSets.ElementAt(bufferID) == null)
                {
                    //do nothing if bufferID is < 0 or buffer set is null
                }
                else
                {
                    // Otherwise the existing entry at that index gets the new value and unit.
                    parsedData.BufferValueSets.ElementAt(bufferID).BufferStandardValue = parsedCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferID).BufferStandardUnit = parsedCollection.Get(3);
                }
                return NextNodeSelector();
            }

            else if (RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out parsedCollection) &&
                     parsedCollection != null &&
                     parsedCollection.Count >= 4)
            {
                // Here the ID is used as the index without subtracting one, so "Slope 1" writes to
                // index 1, the second buffer entry. Out-of-range IDs or a missing list are
                // ignored.
                var bufferID = Convert.ToInt32(parsedCollection.Get("ID").Trim(), CultureInfo.InvariantCulture);
                if (bufferID < 0 || parsedData.BufferValueSets == null || parsedData.BufferValueSets.Count <= bufferID || parsedData.BufferValueSets.ElementAt(bufferID) == null)
                {
                    //do nothing if bufferID is < 0 or buffer set is null
                }
                else
                {
                    // A numbered slope marks the calibration "Segmented", replacing the parser's
                    // "Linear" default. The same number is stored as both slope and slope
                    // percentage.
                    parsedData.CalibrationData.CalibrationMode = "Segmented";
                    parsedData.BufferValueSets.ElementAt(bufferID).SlopePercentage = parsedCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferID).SlopePercentageUnit = parsedCollection.Get(3);
                    parsedData.BufferValueSets.ElementAt(bufferID).Slope = parsedCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferID).SlopeUnit = parsedCollection.Get(3);
                }
                return NextNodeSelector();
            }

            else if (RegexParser.ParseReceivedResult(receivedResult, SlopePercentageRegex, out parsedCollection) &&
                     parsedCollection != null &&
                     parsedCollection.Count >= 3)
            {
                // A plain slope with no buffers yet gets an empty placeholder entry to hold it.
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                    parsedData.BufferValueSets.Add(new CalibrationInstrumentData());
                }
                if (parsedData.BufferValueSets.Count >0 && parsedData.BufferValueSets.Last() != null)
                {
                    // The value and unit go to the last entry, stored as both percentage and
                    // slope.
                    parsedData.BufferValueSets.Last().SlopePercentage = parsedCollection.Get(1);
                    parsedData.BufferValueSets.Last().SlopePercentageUnit = parsedCollection.Get(2);
                    parsedData.BufferValueSets.Last().Slope = parsedCollection.Get(1);
                    parsedData.BufferValueSets.Last().SlopeUnit = parsedCollection.Get(2);
                }

                return NextNodeSelector();
            }

            else if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCaptureRegex, out parsedCollection) &&
                     parsedCollection != null &&
                     parsedCollection.Count >= 2)
            {
                // Once set, the parser's selector for this node routes to its end node, which ends
                // the calibration.
                parsedData.CalibrationData.TemperatureCaptureMode = parsedCollection.Get(1);
                return NextNodeSelector();
            }

            // Unrecognised lines yield an empty node, which makes Parse skip saving.
            return new EmptyNode();
        }
    }
}
