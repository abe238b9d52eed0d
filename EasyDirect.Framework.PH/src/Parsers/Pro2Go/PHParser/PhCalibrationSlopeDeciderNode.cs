namespace EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;

    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// PhCalibrationSlopeDeciderNode used to parse PH slope
    /// 14.3. If 14.2 is a calibration the instrument responds with the slope:
    /// Slope: -58.16 mV
    /// Slope: 98.790%
    /// If the buffer values are read as well:
    /// Slope: -59.070mv
    ///	Slope: 99.96% /Buffer 1: 4.02pH
    ///	Slope: -59.070mV /Buffer 1: 4.01pH
    ///	Slope: -59.412mV /Buffer 1: 4.000pH / Buffer 2: 6.999pH
    ///	Slope: -59.412mV /Buffer 1: 4.000pH / Buffer 2:   6.999pH /    Buffer 3:   10.006pH
    ///	Slope: -59.510mV /Buffer 1:   3.999545464  pH / Buffer 2:   7.000454504  pH
    ///	Slope: -59.055mV / Buffer 1 4.000pH / Buffer 2: 6.999pH / Buffer 3: 9.187pH
    ///	Slope: -58.682mV /Buffer 1:   4.000545468  pH /Buffer 2:   7.000454504  pH
    ///	Slope: -59.526mV /Buffer 1:   3.999545464  pH /Buffer 2:   7.019534758  pH /   Buffer 3:   10.006454722  pH
    ///	Slope: -58.571mV / Buffer 1: 3.999545464  pH / Buffer 2:  6.999545464  pH /  Buffer 3: 9.990454612  pH /  Buffer 4: 3.999545464  pH /  Buffer 5: 7.000454505  pH /  Buffer 6:  3.999545469  pH /  Buffer 7: 7.000454504  pH /  Buffer 8: 3.999545464  pH /  Buffer 9: 6.999545464  pH/  Buffer 10: 9.328454625  pH
    /// </summary>
    internal class PhCalibrationSlopeDeciderNode : BaseNode
    {
        /// <summary>
        /// The regex to identify whether it is a Slope 
        /// </summary>
        private const string SlopeRegex = @"^(?<SLOPE_ABS>(?i:slope:))\s*(?<SLOPEVAL>[+-]?\d*[\.,]\d*|[+-]?\d*)(?<Unit>.*)";

        /// <summary>
        /// The buffer ID is a single digit, so only buffers 1 to 9 can take a slope through this
        /// pattern.
        /// </summary>
        private const string SlopeBufferRegex = @"^(?<SLOPE1>(?i:s[\.,]\([Bs]\d.[Bs](?<ID>\d)\))):\s+(?<VAL>[+-]?\d+[\.,]\d+|[+-]?\d+)(?<UNIT>\D+)$";

        /// <summary>
        /// The regex to identify the pH Buffers
        /// </summary>
        private const string BufferRegex =
            @"^(?<BUFFER>(?i:B)(?<ID>\d)(?:\(.*\))?:)\s*(?<VALUE>[+-]?\d+[\.,]\d+|\d+[\.,]\d+(?i:e)[+-]\d*|[+-]?\d+)\s*(?<UNIT>\D*)$";

        /// <summary>
        /// The regex to identify the pH standards
        /// </summary>
        private const string StandardRegex =
            @"^(?<STD>^(?i:Standard|Std.)\s?(?<ID>\d):)\s*(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]?\d+|[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<UNIT>\D*)$";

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
            NameValueCollection capturedValues;

            var result = RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out capturedValues);

            // If the slope matches but there is no buffer entry to hold it, the line falls through
            // to the other patterns instead of being consumed.
            if (result && capturedValues != null && capturedValues.Count >= 3)
            {
                var slope = capturedValues.Get(@"SLOPEVAL").Trim();

                // A plain slope always goes to the most recently added buffer entry, so buffer
                // lines must be parsed before their slope line.
                if ((parsedData.BufferValueSets != null) && (parsedData.BufferValueSets.Count > 0) && parsedData.BufferValueSets.Last() != null)
                {
                    parsedData.BufferValueSets.Last().Slope = slope;
                    // The entry at position 2 is the unit text after the number, which may include
                    // spaces or further text.
                    parsedData.BufferValueSets.Last().SlopeUnit = capturedValues.Get(2);
                    return NextNodeSelector();
                }
            }

            // Added to handle the slope with buffer F.e G3302 slope will not read at 11.5 command.
            var slopeBufferResult = RegexParser.ParseReceivedResult(receivedResult, SlopeBufferRegex, out capturedValues);

            if (slopeBufferResult && capturedValues != null && capturedValues.Count >= 4)
            {
                // Get the buffer number from the results.
                var bufferSetIndex = Convert.ToInt32(capturedValues.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;

                // An ID with no matching entry is silently ignored, but the line still counts as
                // handled.
                if (bufferSetIndex >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferSetIndex && parsedData.BufferValueSets.ElementAt(bufferSetIndex) != null)
                {
                    // Assign the Slope & Slope unit to the proper buffer.
                    parsedData.BufferValueSets.ElementAt(bufferSetIndex).Slope = capturedValues.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferSetIndex).SlopeUnit = capturedValues.Get(3);
                }

                return NextNodeSelector();
            }

            var bufferResult = RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out capturedValues);

            // Checked after the slope patterns, so a line starting with "Slope:" is never stored
            // as a buffer value.
            if (bufferResult && capturedValues != null && capturedValues.Count >= 4)
            {
                // Each buffer line adds a new entry, so a repeated ID is stored twice rather than
                // replacing the earlier value.
                var bufferStandardValue = new CalibrationInstrumentData()
                {
                    BufferStandardValue = capturedValues.Get(2),
                    BufferStandardUnit = capturedValues.Get(3)
                };

                // If the buffer value sets are null then initialize the same.
                // This will occur for no slope buffer values.
                if (parsedData.BufferValueSets == null)
                {
                    // The list is created only here or for standards, so slope lines seen before
                    // any buffer line find no entry.
                    parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferStandardValue);
                return NextNodeSelector();
            }

            var standardResult = RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out capturedValues);

            if (standardResult && capturedValues != null && capturedValues.Count >= 4)
            {
                // Standards carry no unit of their own; the unit comes from the calibration unit
                // line, which must be parsed first or the unit stays unset.
                var bufferStandardValue = new CalibrationInstrumentData()
                {
                    BufferStandardValue = capturedValues.Get(2),
                    BufferStandardUnit = parsedData.CalibrationUnit
                };

                // If the buffer value sets are null then initialize the same.
                // This will occur for no slope buffer values.
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferStandardValue);
                return NextNodeSelector();
            }

            // A line matching none of the four patterns ends this branch of parsing.
            return new EmptyNode();
        }
    }
}
