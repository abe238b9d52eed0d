/*
 * Turns a stream of text lines from a pH meter into measurement, calibration and interval records
 * and hands them out through the ParsingCompleted event. Parse receives one line at a time.
 * DecideRootNode inspects each line to start or restart one of three node chains built once in the
 * constructor. The current node then reads the line into the shared ParsedData and picks the node
 * for the next line. When a chain reaches its EndNode, SaveData stamps the gathered data with
 * times, ids, mode and type and raises the event. The parser keeps state between calls, so lines
 * must arrive in the order the device sends them, and Initialize clears that state between
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Parsers.CommonNodes;

namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    public class Seven2GoPhParser : IParser
    {
        /// <summary>
        /// Checked against every line that is not GLP, to spot the first line of a calibration
        /// record. The whole line must be one date in one of three shapes: a word of at least three
        /// characters, two digits and four digits joined by dashes; two digits, a word and four
        /// digits joined by dashes; or two, two and four digits joined by slashes.
        /// </summary>
        private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}\/\d{2}\/\d{4})$";

        /// <summary>
        /// A line starting with this pattern is taken as one interval reading. It holds a value (a
        /// decimal with exponent, a decimal, an integer or a run of dashes), a unit of at least two
        /// characters, an optional comma, a temperature with its degree unit, and then MTC or ATC.
        /// Only the start is anchored, so more text may follow.
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        /// <summary>
        /// A single instance is shared by all three chains and by the decision lambdas. It is
        /// cleared in place by Initialize rather than replaced, so the lambdas always read the
        /// current record.
        /// </summary>
        private readonly ParsedData parsedData;

        /// <summary>
        /// The ion deciders raise this to PhIon in the middle of a record, and Initialize resets it
        /// to Ph. SaveData copies it onto every record it emits.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Ph;

        /// <summary>
        /// Selects the SaveData branch: Measurement, Calibration or IntervalMeasurement. It also
        /// decides whether a GLP line or an interval line clears the data gathered so far.
        /// </summary>
        private MeasurementTypes measurementType = MeasurementTypes.Measurement;

        private BaseNode measurementTreeRootNode;

        private BaseNode calibrationTreeRootNode;

        private BaseNode intervalDataTreeRootNode;

        /// <summary>
        /// The node that will read the next line. An EmptyNode means no chain is active, and an
        /// EndNode means the last line completed a record.
        /// </summary>
        private BaseNode nextNode;

        /// <summary>
        /// Set when a root line starts a chain and cleared by Initialize. Parse feeds lines to
        /// nodes and saves only while this is true.
        /// </summary>
        private bool isProcessingStarted;

        /// <summary>
        /// Time of the previous SaveData call that had a subscriber. It is used to measure how far
        /// apart interval readings arrive.
        /// </summary>
        private DateTime perviousDateTime;

        /// <summary>
        /// Whole seconds, rounded, between the last two saves. SaveData uses it to back-date the
        /// interval readings attached to a measurement.
        /// </summary>
        private double interval;

        /// <summary>
        /// Stays true until the first save of a run sets perviousDateTime. It is set back to true
        /// after each measurement is emitted.
        /// </summary>
        private bool isStartingReading = true;

        public Seven2GoPhParser()
        {
            // parsedData must exist before Initialize runs, because Initialize clears it.
            this.parsedData = new ParsedData();
            // Initialize runs before the trees are built, so the parser starts with an EmptyNode
            // and no active chain. Each tree is built once and reused for every record, and its
            // branches are lambdas that read parsedData at the moment they run.
            this.Initialize();
            this.BuildMeasurementDecisionTree();
            this.BuildCalibrationDecisionTree();
            this.BuildIntervalDataDecisionTree();
        }

        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// Handles one line and always returns an empty string; results leave only through
        /// ParsingCompleted. Example: for a GLP line, DecideRootNode selects the measurement root,
        /// the GLP node processes the line and returns the date node, and the next line goes to
        /// that date node.
        /// </summary>
        public object Parse(string stringResponse)
        {
            // A null line is rejected with a fatal exception before any state changes.
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(
                stringResponse != null,
                "stringResponse is null");

            // This must run before processing, because a root line both selects the chain and is
            // processed by that chain's root node in this same call.
            this.DecideRootNode(stringResponse);

            if (this.isProcessingStarted && this.nextNode != null)
            {
                this.nextNode = this.nextNode.ProcessAndReturnNextNode(stringResponse, this.parsedData);
            }

            // With no active chain the line is dropped.
            if (this.nextNode is EmptyNode)
            {
                return string.Empty;
            }

            // Saving happens on the same call that moves onto the EndNode. A one-node chain such
            // as the interval chain therefore saves on every matching line.
            if (this.nextNode is EndNode && this.isProcessingStarted)
            {
                this.SaveData();
            }

            return string.Empty;
        }

        /// <summary>
        /// Measurement chain: fixed header nodes, then a decider that picks the result path by ion
        /// type or result unit. Temperature and sensor nodes follow, then an optional
        /// last-calibration pair, and finally the instrument and user nodes before the end.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var measurementResultDeciderNode = new PhMeasurementResultDeciderNode();
            var resultNode = new ResultNode();
            var mvResultNode = new ResultmVNode();
            var offsetNode = new OffsetNode();
            var temperatureNode = new TemperatureNode();
            var endPointNode = new EndPointNode();
            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var lastCalibrationNode = new LastCalibrationNode();
            var lastCalibrationTimeNode = new LastCalibrationTimeNode();
            var instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var userIdNode = new UserIdNode();
            var endNode = new EndNode();

            glpNode.SetNextNode(() => dateNode);

            dateNode.SetNextNode(() => timeNode);

            timeNode.SetNextNode(() => sampleIdNode);

            sampleIdNode.SetNextNode(() => measurementResultDeciderNode);

            // Checked in order: ion type first, then the units in UnitsFormV, then those in
            // UnitsForRelativemV. A null ResultUnit matches neither list and falls through to
            // mvResultNode.
            measurementResultDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.IonType))
                {
                    // An ion type switches every record in the batch to PhIon. This setting
                    // lasts until Initialize resets it.
                    this.measurementMode = MeasurementModes.PhIon;
                    return resultNode;
                }

                if (ParserTokenConstants.UnitsFormV.Any(unit =>
                        this.parsedData.MeasurementData.ResultUnit != null &&
                        this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    // For a plain mV result the main result doubles as the mV result, so the chain
                    // skips both result nodes and goes straight to temperature.
                    this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;

                    this.parsedData.MeasurementData.ResultInmVUnit =
                        this.parsedData.MeasurementData.ResultUnit;
                    return temperatureNode;
                }

                if (ParserTokenConstants.UnitsForRelativemV.Any(unit =>
                    this.parsedData.MeasurementData.ResultUnit != null &&
                    this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    // For relative mV the result is copied the same way, but an offset line is
                    // read before the temperature.
                    this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;

                    this.parsedData.MeasurementData.ResultInmVUnit =
                        this.parsedData.MeasurementData.ResultUnit;

                    return offsetNode;
                }

                return mvResultNode;
            });

            resultNode.SetNextNode(() => mvResultNode);

            mvResultNode.SetNextNode(() => temperatureNode);

            offsetNode.SetNextNode(() => temperatureNode);

            temperatureNode.SetNextNode(() => endPointNode);

            endPointNode.SetNextNode(() => sensorIdNode);

            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

            // Records whose unit is in either mV list skip the last-calibration pair. All other
            // records read the last calibration date and time first.
            sensorSerialNumberNode.SetNextNode(() =>
            {
                if (ParserTokenConstants.UnitsFormV.Any(unit =>
                        this.parsedData.MeasurementData.ResultUnit != null &&
                        this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    return instrumentIdNode;
                }

                if (ParserTokenConstants.UnitsForRelativemV.Any(unit =>
                    this.parsedData.MeasurementData.ResultUnit != null &&
                    this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    return instrumentIdNode;
                }

                return lastCalibrationNode;
            });

            lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);

            lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);

            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

            instrumentSerialNumberNode.SetNextNode(() => userIdNode);

            userIdNode.SetNextNode(() => endNode);

            this.measurementTreeRootNode = glpNode;
        }

        /// <summary>
        /// Calibration chain: a shared header, then a split by ion type into two similar loops.
        /// Each pass of a loop reads one buffer reading (mV result, temperature, then slope data).
        /// The loop returns to its buffer decider while the latest buffer set has no slope, until a
        /// calibration mode line ends it through the end point and user id.
        /// </summary>
        private void BuildCalibrationDecisionTree()
        {
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var calibrationIonDeciderNode = new PhCalibrationIonDeciderNode();
            var calibrationUnitNode = new PhCalibrationUnitNode();
            var resultmVNode = new CalibrationResultmVNode();

            dateNode.SetNextNode(() => timeNode);

            timeNode.SetNextNode(() => sensorIdNode);

            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);

            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

            instrumentSerialNumberNode.SetNextNode(() => calibrationIonDeciderNode);

            // As in the measurement tree, an ion type switches the batch to PhIon and leads
            // into the ion branch through the unit node.
            calibrationIonDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(this.parsedData.CalibrationData.IonType))
                {
                    this.measurementMode = MeasurementModes.PhIon;
                    return calibrationUnitNode;
                }

                return resultmVNode;
            });

            var bufferStandardDeciderNode = new PhCalibrationBufferStandardDeciderNode();
            var temperatureCalibrationNode = new TemperatureCalibrationNode();
            var calibrationSlopeDeciderNode = new PhCalibrationSlopeDeciderNode();
            var slopePercentageCalibrationNode = new SlopePercentageCalibrationNode();
            var offsetCalibrationNode = new OffsetCalibrationNode();
            var calibrationModeNode = new CalibrationModeNode();
            var endPointNode = new EndPointNode();
            var userIdNode = new UserIdNode();
            var endNode = new EndNode();

            // An empty CalibrationMode means another buffer reading follows. Once a mode has been
            // read, the chain goes to the end point.
            bufferStandardDeciderNode.SetNextNode(() => string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode) ? (BaseNode)resultmVNode : endPointNode);

            resultmVNode.SetNextNode(() => temperatureCalibrationNode);

            temperatureCalibrationNode.SetNextNode(() => calibrationSlopeDeciderNode);

            // The latest buffer set decides the next node: no slope yet means another mV reading,
            // otherwise the slope percentage line follows. The check only guards against a null
            // list, so BufferValueSets must hold at least one set at this point.
            calibrationSlopeDeciderNode.SetNextNode(() =>
            {
                if (this.parsedData.BufferValueSets != null &&
                    string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope))
                {
                    return resultmVNode;
                }

                return slopePercentageCalibrationNode;
            });

            slopePercentageCalibrationNode.SetNextNode(() => offsetCalibrationNode);

            // After the offset, a missing slope loops back for the next buffer, and a present
            // slope moves on to the calibration mode line.
            offsetCalibrationNode.SetNextNode(() =>
            {
                if (this.parsedData.BufferValueSets != null &&
                    string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope))
                {
                    return bufferStandardDeciderNode;
                }

                return calibrationModeNode;
            });

            calibrationModeNode.SetNextNode(() => endPointNode);

            endPointNode.SetNextNode(() => userIdNode);

            userIdNode.SetNextNode(() => endNode);


            var bufferStandardDeciderNodeIon = new PhCalibrationBufferStandardDeciderNode();
            var resultmVNodeIon = new CalibrationResultmVNode();
            var temperatureCalibrationNodeIon = new TemperatureCalibrationNode();
            var calibrationSlopeDeciderNodeIon = new PhCalibrationSlopeDeciderNode();
            var slopePercentageCalibrationNodeIon = new SlopePercentageCalibrationNode();
            var offsetCalibrationNodeIon = new OffsetCalibrationNode();
            var calibrationModeNodeIon = new CalibrationModeNode();
            var endPointNodeIon = new EndPointNode();
            var userIdNodeIon = new UserIdNode();
            var endNodeIon = new EndNode();

            // The ion branch starts at the unit node and uses its own decider, slope, offset,
            // mode, end point and user nodes.
            calibrationUnitNode.SetNextNode(() => bufferStandardDeciderNodeIon);

            bufferStandardDeciderNodeIon.SetNextNode(() => string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode) ? (BaseNode)resultmVNode : endPointNode);

            resultmVNodeIon.SetNextNode(() => temperatureCalibrationNodeIon);

            temperatureCalibrationNodeIon.SetNextNode(() => calibrationSlopeDeciderNodeIon);

            calibrationSlopeDeciderNodeIon.SetNextNode(() =>
            {
                if (this.parsedData.BufferValueSets != null &&
                    string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope))
                {
                    return resultmVNodeIon;
                }

                return slopePercentageCalibrationNodeIon;
            });

            slopePercentageCalibrationNodeIon.SetNextNode(() => offsetCalibrationNodeIon);

            offsetCalibrationNodeIon.SetNextNode(() =>
            {
                if (this.parsedData.BufferValueSets != null &&
                    string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope))
                {
                    return bufferStandardDeciderNodeIon;
                }

                return calibrationModeNodeIon;
            });

            calibrationModeNodeIon.SetNextNode(() => endPointNodeIon);

            endPointNodeIon.SetNextNode(() => userIdNodeIon);

            userIdNodeIon.SetNextNode(() => endNodeIon);

            this.calibrationTreeRootNode = dateNode;
        }

        /// <summary>
        /// Interval chain: a single node followed by the end, so each interval line is a complete
        /// reading.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var intervalDataNode = new IntervalDataNode();

            var endNode = new EndNode();

            intervalDataNode.SetNextNode(() => endNode);

            this.intervalDataTreeRootNode = intervalDataNode;
        }

        /// <summary>
        /// Chooses the chain for a line. A line equal to GLP starts a measurement. Data is kept
        /// when the run was in interval mode, so the readings already gathered are emitted together
        /// with that measurement.
        /// </summary>
        private void DecideRootNode(string stringResponse)
        {
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                }

                this.nextNode = this.measurementTreeRootNode;
                this.measurementType = MeasurementTypes.Measurement;
                this.isProcessingStarted = true;
            }
            else if ((!(this.nextNode is DateNode)) && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                // A date line starts a calibration only if the measurement chain is not waiting
                // for its own date line right after GLP. Otherwise that date belongs to the
                // measurement.
                this.Initialize();
                this.nextNode = this.calibrationTreeRootNode;
                this.measurementType = MeasurementTypes.Calibration;
                this.isProcessingStarted = true;
            }

            // Checked separately from the two branches above. The first interval line clears old
            // data and switches to interval mode. Later interval lines keep adding to the same
            // data, and each one restarts the interval chain.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                    this.measurementType = MeasurementTypes.IntervalMeasurement;
                }
                this.nextNode = this.intervalDataTreeRootNode;
                this.isProcessingStarted = true;
            }
        }

        /// <summary>
        /// Emits the finished record. Nothing happens, including the interval timing, unless a
        /// handler is subscribed. Any exception is logged and not rethrown, so Parse still returns
        /// normally.
        /// </summary>
        private void SaveData()
        {
            try
            {
                if (this.ParsingCompleted != null)
                {
                    // On the first save of a run, the previous time is set to now. The interval
                    // measured at the end of this call is therefore about zero seconds.
                    if (this.isStartingReading)
                    {
                        this.perviousDateTime = DateTime.Now;
                        this.isStartingReading = false;
                    }
                    // Both data objects get the same mode and type, so either one can be emitted.
                    this.parsedData.CalibrationData.MeasurementMode = this.parsedData.MeasurementData.MeasurementMode =
                        this.measurementMode;

                    this.parsedData.CalibrationData.MeasurementType = this.parsedData.MeasurementData.MeasurementType =
                        this.measurementType;

                    if (this.measurementType == MeasurementTypes.Calibration)
                    {
                        this.parsedData.CalibrationData.PcDateTime = DateTime.Now;

                        this.parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();

                        var toReturnData = new List<EasyDirect.PH.BusinessObjects.CalibrationInstrumentData>();
                        if (this.parsedData.BufferValueSets != null &&
                            this.parsedData.BufferValueSets.Any())
                        {
                            // Per-set values are joined with "; " after blank entries are dropped,
                            // while each unit comes from the last set. Example: slopes "98.5", ""
                            // and "97.0" give "98.5; 97.0".
                            this.parsedData.CalibrationData.BufferStandardValue =
                                string.Join("; ",
                                    this.parsedData.BufferValueSets.Where(data =>
                                        !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data =>
                                        data.BufferStandardValue));
                            this.parsedData.CalibrationData.BufferStandardUnit =
                                this.parsedData.BufferValueSets.Last().BufferStandardUnit;
                            this.parsedData.CalibrationData.Slope = string.Join("; ",
                                this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope))
                                    .Select(data => data.Slope));
                            this.parsedData.CalibrationData.SlopeUnit =
                                this.parsedData.BufferValueSets.Last().SlopeUnit;
                            this.parsedData.CalibrationData.SlopePercentage =
                                string.Join(
                                    "; ",
                                    this.parsedData.BufferValueSets.Where(data =>
                                            !string.IsNullOrWhiteSpace(data.SlopePercentage))
                                        .Select(data => data.SlopePercentage));
                            this.parsedData.CalibrationData.SlopePercentageUnit =
                                this.parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            this.parsedData.CalibrationData.Offset =
                                string.Join("; ",
                                    this.parsedData.BufferValueSets.Where(data =>
                                            !string.IsNullOrWhiteSpace(data.Offset))
                                        .Select(data => data.Offset));
                            this.parsedData.CalibrationData.OffsetUnit = this.parsedData.BufferValueSets.Last()
                                .OffsetUnit;

                            // Each buffer set gets the calibration time plus a growing offset:
                            // +3.33 ms for the first, +6.67 ms for the second, +10 ms for the
                            // third. This keeps the sets in order and gives each one a distinct
                            // timestamp.
                            double bufferMilliSeconds = 3.3333333333333335;
                            this.parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.CalibrationData.PcDateTime;

                                data.MeasurementDateTime =
                                    this.parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(
                                        bufferMilliSeconds);

                                // ChildInstrumentDataId ties every buffer set to the new id of the
                                // calibration summary.
                                data.ChildInstrumentDataId =
                                    this.parsedData.CalibrationData.InstrumentDataId;

                                data.MeasurementMode = this.measurementMode;
                                data.MeasurementType = this.measurementType;

                                data.InstrumentDataId = Guid.NewGuid();

                                bufferMilliSeconds += 3.3333333333333335;
                            });
                            toReturnData.AddRange(this.parsedData.BufferValueSets);
                        }

                        // The summary record is added after the buffer sets, so it comes last in
                        // the event's list.
                        toReturnData.Add(this.parsedData.CalibrationData);
                        this.ParsingCompleted(this,
                            new ParsingCompletedEventArgs(toReturnData
                                .Cast<EasyDirect.PH.BusinessObjects.BaseInstrumentData>()));
                    }
                    else if (this.measurementType == MeasurementTypes.Measurement)
                    {
                        this.parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        this.parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();

                        // Interval readings gathered before this measurement are back-dated from
                        // its time. Example: with an interval of 5 and three readings,
                        // bufferSeconds starts at -15, and the readings get -15, -10 and -5
                        // seconds.
                        if (this.parsedData.IntervalDatas.Any())
                        {
                            var bufferSeconds = interval;
                            var startingTime = parsedData.IntervalDatas.Count;
                            bufferSeconds = -bufferSeconds * startingTime;
                            this.parsedData.IntervalDatas.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.MeasurementData.PcDateTime;

                                data.MeasurementDateTime =
                                    this.parsedData.MeasurementData.MeasurementDateTime.AddSeconds(
                                        bufferSeconds);

                                data.ChildInstrumentDataId =
                                    this.parsedData.MeasurementData.InstrumentDataId;

                                data.MeasurementMode = this.measurementMode;
                                data.MeasurementType = this.measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferSeconds += interval;
                            });
                        }

                        this.isStartingReading = true;
                        // This is the IntervalDatas list itself, so the measurement is appended to
                        // it and comes last in the event.
                        var toReturnData = this.parsedData.IntervalDatas;
                        toReturnData.Add(this.parsedData.MeasurementData);

                        this.ParsingCompleted(this, new ParsingCompletedEventArgs(toReturnData.Cast<EasyDirect.PH.BusinessObjects.BaseInstrumentData>()));
                    }

                    // Runs after every save that has a subscriber, including interval lines that
                    // match neither branch. interval becomes the rounded seconds since the last
                    // save; for example, saves 4.6 seconds apart give 5.
                    DateTime currentTime = DateTime.Now;
                    this.interval = (currentTime - this.perviousDateTime).TotalSeconds;
                    this.interval = Math.Round(this.interval);
                    this.perviousDateTime = currentTime;

                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Clears the gathered data and returns to measurement type with Ph. No chain
        /// stays active until the next root line.
        /// </summary>
        public void Initialize()
        {
            this.parsedData.Initialize();
            this.measurementMode = MeasurementModes.Ph;
            this.measurementType = MeasurementTypes.Measurement;
            // An EmptyNode rather than null makes Parse drop lines until DecideRootNode sees a new
            // root line.
            this.nextNode = new EmptyNode();
            this.isProcessingStarted = false;
        }
    }
}
