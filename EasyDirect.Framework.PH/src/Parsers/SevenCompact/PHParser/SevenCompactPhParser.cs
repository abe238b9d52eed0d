/*
 * Turns a stream of text lines from a pH instrument into measurement, calibration or interval
 * records by walking chains of linked nodes. Each Parse call handles one line: DecideRootNode
 * first checks whether the line starts a new record ("GLP", a bare date, or an interval data row)
 * and picks the matching chain. The current node then reads the line into the shared ParsedData
 * and returns the node for the next line. When a chain reaches an EndNode, SaveData stamps times
 * and ids and raises ParsingCompleted with the collected records, while Initialize clears partial
 * data between records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser
{
    public class SevenCompactPhParser : IParser
    {
        /// <summary>
        /// Matches a line that holds nothing but a date in one of three shapes: word-dd-yyyy,
        /// dd-word-yyyy, or dd/dd/yyyy. Outside a DateNode, such a line starts the calibration
        /// chain; the DATE group always captures an empty string.
        /// </summary>
        private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        /// <summary>
        /// Matches an interval row: a value (decimal with exponent, decimal, integer, or a run of
        /// dashes), a unit of two or more characters, a temperature with a °C/°F style unit, and
        /// MTC or ATC. For example, "7.01pH 25.0°C ATC" gives VAL 7.01, UNIT "pH ", TEMP 25.0,
        /// TEMP_UNIT "°C" and ATC_MTC ATC; the pattern is not anchored at the end.
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        #region Class Variables

        #region Private Variable

        /// <summary>
        /// Shared target that every node fills in; the decider lambdas and SaveData read it back.
        /// </summary>
        private readonly ParsedData parsedData;
        /// <summary>
        /// Set to PhIon by the decider lambdas when an ion type was parsed; Initialize restores Ph.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Ph;
        private MeasurementTypes measurementType;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        /// <summary>
        /// Cursor into the active chain; it holds the node that will consume the next line.
        /// </summary>
        private BaseNode nextNode;
        /// <summary>
        /// Stays false after Initialize until DecideRootNode recognises a record start, so lines
        /// before that are skipped.
        /// </summary>
        private bool prrocessingStarted;
        /// <summary>
        /// When true, the next SaveData with a subscriber restarts interval timing from the current
        /// clock.
        /// </summary>
        private bool isStartingReading = true;
        private DateTime perviousDateTime;
        /// <summary>
        /// Whole seconds between the two latest saves; SaveData uses it to space interval rows
        /// backward from the measurement time.
        /// </summary>
        private double interval;

        #endregion

        #region Public Event

        /// <summary>
        ///     The ParsingCompleted event is used when a data was fully parsed and FinalReportData is available.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion

        #endregion

        #region Constructor

        public SevenCompactPhParser()
        {
            // Must exist before Initialize runs, because Initialize calls parsedData.Initialize().
            parsedData = new ParsedData();
            Initialize();
            // Each chain is built once and reused for every record; its lambdas read parsedData at
            // the moment they run.
            BuildMeasurementDecisionTree();
            BuildCalibrationDecisionTree();
            BuildIntervalDataDecisionTree();
        }

        #endregion

        #region Interface Implementation

        #region Public Methods

        /// <summary>
        ///     Used to parse a string into the result data... if there is more than one parse result, event is used to return
        /// </summary>
        /// <param name="stringResponse">takes string as the input</param>
        public object Parse(string stringResponse)
        {
            // A null line is fatal rather than ignored.
            ContractChecks.Requires<EasyDirectFatalException>(stringResponse != null,
                                                              "stringResponse is null");

            // Choosing the root before processing means the line that starts a record is also fed
            // to that chain's first node.
            DecideRootNode(stringResponse);

            if (prrocessingStarted && nextNode != null)
            {
                // The node consumes the line into parsedData and decides, from what it just read,
                // which node takes the next line.
                nextNode = nextNode.ProcessAndReturnNextNode(stringResponse, parsedData);
            }
            // An EmptyNode means no record is in progress, so nothing is saved. Results only ever
            // leave through ParsingCompleted; the return value is always empty.
            if (nextNode is EmptyNode) return string.Empty;

            // Data is saved only when the chain has just reached its end.
            if (nextNode is EndNode && prrocessingStarted) SaveData();
            return string.Empty;
        }

        #endregion

        #endregion
        /// <summary>
        /// Builds the measurement chain that starts at a "GLP" line and runs through date, time,
        /// sample id, result, temperature, sensor, instrument, user and status lines in that order.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var resultDeciderNode = new PhMeasurementResultDeciderNode();
            var resultNode = new ResultNode();
            var mvresultNode = new ResultmVNode();
            var offsetNode = new OffsetNode();
            var temperatureNode = new TemperatureNode();
            var endPointNode = new EndPointNode();
            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var lastCalibrationNode = new LastCalibrationNode();
            var lastCalibrationTimeNode = new LastCalibrationTimeNode();
            BaseNode instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var userIdNode = new UserIdNode();
            var emptyLineNode = new EmptyLineNode();
            var statusNode = new StatusNode();
            var calibrationRemainderNode = new CalibrationRemainderNode();
            var endNode = new EndNode();

            glpNode.SetNextNode(() => dateNode);
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sampleIdNode);
            sampleIdNode.SetNextNode(() => resultDeciderNode);
            // This runs after the decider has parsed the result line. A set ion type switches to
            // PhIon and expects an extra result line. A plain mV unit copies the result into the
            // mV fields and skips straight to temperature. A relative mV unit does the same copy
            // but expects an offset line first. Anything else expects a separate mV result line.
            resultDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(parsedData.MeasurementData.IonType))
                {
                    measurementMode = MeasurementModes.PhIon;
                    return resultNode;
                }

                if (ParserTokenConstants.UnitsFormV.Any(unit => parsedData.MeasurementData.ResultUnit != null && parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    parsedData.MeasurementData.ResultInmV = parsedData.MeasurementData.Result;
                    parsedData.MeasurementData.ResultInmVUnit = parsedData.MeasurementData.ResultUnit;
                    return temperatureNode;
                }
                if (ParserTokenConstants.UnitsForRelativemV.Any(unit => parsedData.MeasurementData.ResultUnit != null && parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    parsedData.MeasurementData.ResultInmV = parsedData.MeasurementData.Result;
                    parsedData.MeasurementData.ResultInmVUnit = parsedData.MeasurementData.ResultUnit;
                    return offsetNode;
                }
                return mvresultNode;
            });
            resultNode.SetNextNode(() => mvresultNode);
            mvresultNode.SetNextNode(() => temperatureNode);
            offsetNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => endPointNode);
            endPointNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            // mV and relative mV readings skip the last-calibration date and time lines and go
            // straight to the instrument id.
            sensorSerialNumberNode.SetNextNode(() =>
            {
                if (ParserTokenConstants.UnitsFormV.Any(unit => parsedData.MeasurementData.ResultUnit != null && parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    return instrumentIdNode;
                }
                if (ParserTokenConstants.UnitsForRelativemV.Any(unit => parsedData.MeasurementData.ResultUnit != null && parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    return instrumentIdNode;
                }
                return lastCalibrationNode;
            });
            lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);
            lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => emptyLineNode);
            emptyLineNode.SetNextNode(() => statusNode);
            statusNode.SetNextNode(() => calibrationRemainderNode);
            calibrationRemainderNode.SetNextNode(() => endNode);
            measurementTreeRootNode = glpNode;
        }
        /// <summary>
        /// Builds the calibration chain that starts at a bare date line. After the header lines, it
        /// loops once per buffer through mV result, temperature and slope lines until a calibration
        /// mode line appears.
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
            BaseNode resultmVNode = new CalibrationResultmVNode();
            BaseNode bufferStandardDeciderNode = new PhCalibrationBufferStandardDeciderNode();
            BaseNode temperatureCalibrationNode = new TemperatureCalibrationNode();
            var calibrationSlopeDeciderNode = new PhCalibrationSlopeDeciderNode();
            var slopePercentageCalibrationNode = new SlopePercentageCalibrationNode();
            var offsetCalibrationNode = new OffsetCalibrationNode();
            var calibrationModeNode = new CalibrationModeNode();
            BaseNode endPointNode = new EndPointNode();
            BaseNode userIdNode = new UserIdNode();
            var endNode = new EndNode();

            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => calibrationIonDeciderNode);
            // A parsed ion type switches to PhIon and leads to a unit line; otherwise the first
            // buffer's mV result line follows.
            calibrationIonDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(parsedData.CalibrationData.IonType))
                {
                    measurementMode = MeasurementModes.PhIon;
                    return calibrationUnitNode;
                }
                return resultmVNode;
            });
            resultmVNode.SetNextNode(() => temperatureCalibrationNode);
            temperatureCalibrationNode.SetNextNode(() => calibrationSlopeDeciderNode);
            // With no buffer sets yet, or when the latest set already has a slope, a slope
            // percentage line follows. Otherwise another mV result line is expected for the next
            // buffer.
            calibrationSlopeDeciderNode.SetNextNode(() => parsedData.BufferValueSets == null || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().Slope) ? slopePercentageCalibrationNode : resultmVNode);
            slopePercentageCalibrationNode.SetNextNode(() => offsetCalibrationNode);
            // Uses the same slope test as above: a finished slope leads to the calibration mode
            // line, otherwise the buffer standard line is read next.
            offsetCalibrationNode.SetNextNode(() => parsedData.BufferValueSets == null || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().Slope) ? calibrationModeNode : bufferStandardDeciderNode);
            // An empty CalibrationMode means more buffers follow, so the chain loops back to the
            // mV result node; once a mode is parsed, the end point line follows.
            bufferStandardDeciderNode.SetNextNode(() => string.IsNullOrEmpty(parsedData.CalibrationData.CalibrationMode) ? resultmVNode : endPointNode);
            calibrationModeNode.SetNextNode(() => endPointNode);
            endPointNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);

            //=================================== For Ion Mode ===============================================

            BaseNode bufferStandardDeciderNodeIon = new PhCalibrationBufferStandardDeciderNode();
            BaseNode resultmVNodeIon = new CalibrationResultmVNode();
            BaseNode temperatureCalibrationNodeIon = new TemperatureCalibrationNode();
            var calibrationSlopeDeciderNodeIon = new PhCalibrationSlopeDeciderNode();
            var slopePercentageCalibrationNodeIon = new SlopePercentageCalibrationNode();
            var offsetCalibrationNodeIon = new OffsetCalibrationNode();
            var calibrationModeNodeIon = new CalibrationModeNode();
            BaseNode endPointNodeIon = new EndPointNode();
            BaseNode userIdNodeIon = new UserIdNode();
            var endNodeIon = new EndNode();

            // After the ion unit line, the ion buffer decider hands off to the same mV result and
            // end point nodes used by the non-ion path.
            calibrationUnitNode.SetNextNode(() => bufferStandardDeciderNodeIon);
            bufferStandardDeciderNodeIon.SetNextNode(() => string.IsNullOrEmpty(parsedData.CalibrationData.CalibrationMode) ? resultmVNode : endPointNode);
            resultmVNodeIon.SetNextNode(() => temperatureCalibrationNodeIon);
            temperatureCalibrationNodeIon.SetNextNode(() => calibrationSlopeDeciderNodeIon);
            calibrationSlopeDeciderNodeIon.SetNextNode(() => parsedData.BufferValueSets == null || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().Slope) ? slopePercentageCalibrationNodeIon : resultmVNodeIon);
            slopePercentageCalibrationNodeIon.SetNextNode(() => offsetCalibrationNodeIon);
            offsetCalibrationNodeIon.SetNextNode(() => parsedData.BufferValueSets == null || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().Slope) ? calibrationModeNodeIon : bufferStandardDeciderNodeIon);
            calibrationModeNodeIon.SetNextNode(() => endPointNodeIon);
            endPointNodeIon.SetNextNode(() => userIdNodeIon);
            userIdNodeIon.SetNextNode(() => endNodeIon);

            calibrationTreeRootNode = dateNode;
        }

        /// <summary>
        /// Interval rows are one line each, so this chain is a single data node followed by the
        /// end, and every row triggers SaveData.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var intervalDataNode = new IntervalDataNode();
            var endNode = new EndNode();

            intervalDataNode.SetNextNode(() => endNode);

            intervalDataTreeRootNode = intervalDataNode;
        }

        private void DecideRootNode(string stringResponse)
        {
            // The comparison is exact and case-sensitive. During an interval series no reset
            // happens, so the rows already collected stay in parsedData and are attached to the
            // measurement that follows.
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                    Initialize();
                nextNode = measurementTreeRootNode;
                measurementType = MeasurementTypes.Measurement;
                prrocessingStarted = true;
            }
            else if (!(nextNode is DateNode) && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                Initialize();
                nextNode = calibrationTreeRootNode;
                measurementType = MeasurementTypes.Calibration;
                prrocessingStarted = true;
            }
            // This is a separate check, so a matching row overrides any earlier choice made in
            // this call.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                // Only the first row of a series resets state. Later rows keep adding to the same
                // IntervalDatas list.
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                    measurementType = MeasurementTypes.IntervalMeasurement;
                }
                // The single-node chain restarts for every row.
                nextNode = intervalDataTreeRootNode;
                prrocessingStarted = true;
            }
        }

        /// <summary>   Saves the data. </summary>
        private void SaveData()
        {
            try
            {
                // Copying the delegate keeps it stable between the null check and the call.
                var handler = ParsingCompleted;
                // Without subscribers nothing is stamped or emitted, and interval timing is not
                // updated either.
                if (handler != null)
                {
                    // The first save of a series takes the current time as its base, so the
                    // interval from that save is 0 seconds.
                    if (isStartingReading)
                    {
                        perviousDateTime = DateTime.Now;
                        isStartingReading = false;
                    }
                    // Both records get the mode and type, whichever one is being emitted.
                    parsedData.CalibrationData.MeasurementMode = parsedData.MeasurementData.MeasurementMode = measurementMode;
                    parsedData.CalibrationData.MeasurementType = parsedData.MeasurementData.MeasurementType = measurementType;
                    if (measurementType == MeasurementTypes.Calibration)
                    {
                        parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                        var instrumentData = new List<CalibrationInstrumentData>();

                        // Per-buffer values are joined with "; " and blank entries are skipped,
                        // while each unit is taken from the last buffer only.
                        if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Any())
                        {
                            parsedData.CalibrationData.BufferStandardValue = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                            parsedData.CalibrationData.BufferStandardUnit = parsedData.BufferValueSets.Last().BufferStandardUnit;
                            parsedData.CalibrationData.Slope = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            parsedData.CalibrationData.SlopeUnit = parsedData.BufferValueSets.Last().SlopeUnit;
                            parsedData.CalibrationData.SlopePercentage = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                            parsedData.CalibrationData.SlopePercentageUnit = parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            parsedData.CalibrationData.Offset = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            parsedData.CalibrationData.OffsetUnit = parsedData.BufferValueSets.Last().OffsetUnit;
                            // Buffer times are offset by steps of 100/30 ms from the calibration
                            // time. With three buffers they land at about 3.33, 6.67 and 10 ms
                            // later, keeping their order, and ChildInstrumentDataId links each one
                            // to the calibration record's id.
                            double bufferMilliSeconds = 100.0 / 30;
                            parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = parsedData.CalibrationData.PcDateTime;
                                data.MeasurementDateTime = parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                data.ChildInstrumentDataId = parsedData.CalibrationData.InstrumentDataId;
                                data.MeasurementMode = measurementMode;
                                data.MeasurementType = measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferMilliSeconds += 100.0 / 30;
                            });
                            instrumentData.AddRange(parsedData.BufferValueSets);
                        }
                        // The calibration summary record goes last in the list, after its buffers.
                        instrumentData.Add(parsedData.CalibrationData);
                        handler(this, new ParsingCompletedEventArgs(instrumentData));
                    }
                    else if (measurementType == MeasurementTypes.Measurement)
                    {
                        parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                        if (parsedData.IntervalDatas.Any())
                        {
                            // Interval rows are backdated from the measurement time. With interval
                            // 5 and three rows, the offset starts at -15 s and the rows get -15,
                            // -10 and -5 s.
                            double bufferSeconds = interval;
                            int id = parsedData.IntervalDatas.Count;
                            bufferSeconds = -bufferSeconds * id;
                            parsedData.IntervalDatas.ForEach(data =>
                            {
                                data.PcDateTime = parsedData.MeasurementData.PcDateTime;
                                data.MeasurementDateTime = parsedData.MeasurementData.MeasurementDateTime.AddSeconds(bufferSeconds);
                                data.ChildInstrumentDataId = parsedData.MeasurementData.InstrumentDataId;
                                data.MeasurementMode = measurementMode;
                                data.MeasurementType = measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferSeconds += interval;
                            });
                        }
                        // The next interval series will restart its timing base.
                        isStartingReading = true;
                        // The IntervalDatas list itself is emitted, with the measurement appended
                        // after the rows.
                        var instrumentData = parsedData.IntervalDatas;
                        instrumentData.Add(parsedData.MeasurementData);
                        handler(this, new ParsingCompletedEventArgs(instrumentData));
                    }
                    // The interval becomes the rounded seconds since the previous save; a gap of
                    // 4.6 s, for example, gives 5. Interval rows reach this point without emitting
                    // anything, so each row refreshes the spacing.
                    if (perviousDateTime != null)
                    {
                        var currentDateTime = DateTime.Now;
                        interval = ((currentDateTime - perviousDateTime).TotalSeconds);
                        interval = Math.Round(interval);
                        perviousDateTime = currentDateTime;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including those thrown by subscribers, are logged and swallowed, so
                // Parse keeps accepting lines.
                EasyDirect.Common.Logging.Logger.LogError(ex);
            }
        }

        #region Initialize

        /// <summary>
        /// This clears all partial data, returns to Ph mode and measurement type, and ignores
        /// lines until a new record starts. Interval timing is kept.
        /// </summary>
        public void Initialize()
        {
            parsedData.Initialize();
            measurementMode = MeasurementModes.Ph;
            // Resetting the type to Measurement ends any interval series, so the next interval row
            // resets the data again.
            measurementType = MeasurementTypes.Measurement;
            // An EmptyNode makes Parse return early until DecideRootNode selects a chain.
            nextNode = new EmptyNode();
            prrocessingStarted = false;
        }
        #endregion
    }
}
