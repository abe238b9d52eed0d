/*
 * Turns the line-by-line text output of a conductivity instrument into calibration or measurement
 * records and hands them to ParsingCompleted subscribers. Each line goes through Parse:
 * DecideRootNode first picks which of three node chains the line belongs to (a measurement record
 * opened by "GLP", a calibration record opened by a date, or a single interval reading line). The
 * current node then consumes the line and returns the next node. All nodes write into one shared
 * ParsedData, and when a chain reaches its EndNode, SaveData stamps times, ids, mode and type onto
 * the collected records and raises the event.
 */
namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.ConductivityParser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// Parser that parses the received data
    /// for PH Seven2Go instrument and returns parsed data list on event.
    /// </summary>
    public class Seven2GoConductivityParser : IParser
    {
        /// <summary>
        /// Matches a whole line that is only a date in one of three shapes: word-day-year with
        /// dashes, day-word-year with dashes, or two-digit/two-digit/four-digit with slashes;
        /// DecideRootNode uses a match as the start of a calibration record.
        /// </summary>
        private const string DateRegex = "^(?<DATE>^)(?<VALUE>\\w{3,}-\\d{2}-\\d{4}|\\d{2}-\\w*-\\d{4}|\\d{2}/\\d{2}/\\d{4})$";

        /// <summary>
        /// Matches an interval reading line: a value (decimal, exponent, integer or dashes), a unit
        /// of at least two characters from the allowed set, an optional comma, a temperature, a ø
        /// or ° temperature unit and then MTC or ATC; for example "12.5 µS/cm 25.0 °C ATC" matches.
        /// </summary>
        private const string IntervalDataRegex = "^(?<DATA>)(?<VAL>[+-]?\\d+[\\.,]\\d+(?i:E)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\\s]*(?<TEMP>[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)\\s*(?<TEMP_UNIT>[ø°]\\s?[cCfF])\\s+(?<ATC_MTC>MTC|ATC)";
        private readonly ParsedData parsedData;
        /// <summary>
        /// Every reset sets this back to Conductivity, so all records saved by this parser carry
        /// that mode.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Conductivity;
        private MeasurementTypes measurementType;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        private BaseNode nextNode;
        /// <summary>
        /// Stays false until a root line is seen, so lines arriving before any "GLP", date or
        /// interval line are not processed by any node.
        /// </summary>
        private bool isProcessingStarted = false;
        /// <summary>
        /// When true, the next SaveData restarts the timing reference, so the gap computed at the
        /// end of that save is close to zero seconds.
        /// </summary>
        private bool isStartingReading = true;
        private DateTime perviousDateTime;
        /// <summary>
        /// Gap between the two most recent saves, in whole seconds; measurement saves use it to
        /// space out the timestamps of interval records.
        /// </summary>
        private double interval;

        /// <summary>
        /// Initializes a new instance of the Seven2GoConductivityParser class.
        /// </summary>
        public Seven2GoConductivityParser()
        {
            this.parsedData = new ParsedData();
            // Initialize runs before the trees are built and leaves nextNode as an EmptyNode, so
            // Parse does nothing until a root line arrives.
            this.Initialize();
            this.BuildMeasurementDecisionTree();
            this.BuildCalibrationDecisionTree();
            this.BuildIntervalDataDecisionTree();
        }

        /// <summary>
        /// An event is raised when all the nodes are parsed for the received data.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// Returns a string response
        /// </summary>
        /// <param name="stringResponse">send data to the parser from serial port</param>
        /// <returns>parse the received data</returns>
        public object Parse(string stringResponse)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(stringResponse != null, $"{nameof(stringResponse)} is null");
            // Root selection runs before processing so that a root line is consumed by the root
            // node it selects, in the same call.
            this.DecideRootNode(stringResponse);

            // After the node handles the line, nextNode holds the node that expects the following
            // line.
            if (this.isProcessingStarted && this.nextNode != null)
            {
                this.nextNode = this.nextNode.ProcessAndReturnNextNode(
                stringResponse,
                this.parsedData);
            }

            // An EmptyNode means the line did not fit the current chain; the parser waits for a
            // new root line and saves nothing.
            if (this.nextNode is EmptyNode)
            {
                return string.Empty;
            }

            // Reaching EndNode means the record is complete, so its data is published now.
            if (this.nextNode is EndNode && this.isProcessingStarted)
            {
                this.SaveData();
            }

            // Parse always returns an empty string; results only leave through the
            // ParsingCompleted event.
            return string.Empty;
        }

        private void BuildMeasurementDecisionTree()
        {
            // Receive data conversion
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var resultNode = new ResultNode();
            var resistivityNode = new ResistivityNode();
            var temperatureNode = new TemperatureNode();
            var conductivityMeasurementDeciderNode = new ConductivityMeasurementDeciderNode();

            // Conditional nodes
            var referenceTemperatureNode = new ReferenceTemperatureNode();
            var conductivityUsedWaterNode = new ConductivityUsedWaterNode();
            var temperatureCorrectionNode = new TemperatureCorrectionNode();
            var endPointNode = new EndPointNode();

            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var lastCalibrationNode = new LastCalibrationNode();
            var lastCalibrationTimeNode = new LastCalibrationTimeNode();
            var instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var userIdNode = new UserIdNode();
            var endNode = new EndNode();

            // Configuring next nodes
            // Node: 1
            glpNode.SetNextNode(() => dateNode);

            // Node: 2
            dateNode.SetNextNode(() => timeNode);

            // Node: 3
            timeNode.SetNextNode(() => sampleIdNode);

            // Node: 4
            sampleIdNode.SetNextNode(() => resultNode);

            // Node: 4
            resultNode.SetNextNode(() => resistivityNode);

            // Node: 4
            resistivityNode.SetNextNode(() => temperatureNode);

            // Node: 4
            temperatureNode.SetNextNode(() => conductivityMeasurementDeciderNode);

            // Chooses the optional section by the first non-empty of TdsFactor, Icumsa,
            // ReferenceTemperature and EndpointFormat, checked in that order, so TdsFactor wins
            // when several are set; when none is set, the chain ends with an EmptyNode and no save
            // happens.
            conductivityMeasurementDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.TdsFactor))
                {
                    return referenceTemperatureNode;
                }
                else if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.Icumsa))
                {
                    return conductivityUsedWaterNode;
                }
                else if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.ReferenceTemperature))
                {
                    return temperatureCorrectionNode;
                }
                else if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.EndpointFormat))
                {
                    return sensorIdNode;
                }

                return new EmptyNode();
            });

            // Node: 5
            referenceTemperatureNode.SetNextNode(() => temperatureCorrectionNode);

            // Both the ICUMSA and the temperature-correction paths join at the end-point node
            // before the sensor section.
            conductivityUsedWaterNode.SetNextNode(() => endPointNode);

            temperatureCorrectionNode.SetNextNode(() => endPointNode);

            endPointNode.SetNextNode(() => sensorIdNode);

            // Node: 6
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

            // Node: 7
            sensorSerialNumberNode.SetNextNode(() => lastCalibrationNode);

            // Node: 8
            lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);

            // Node: 8
            lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);

            // Node: 9
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

            // Node: 10
            instrumentSerialNumberNode.SetNextNode(() => userIdNode);

            // Node: 11
            userIdNode.SetNextNode(() => endNode);

            // GLP is the root because DecideRootNode switches to this tree when the exact line
            // "GLP" arrives.
            this.measurementTreeRootNode = glpNode;
        }

        private void BuildCalibrationDecisionTree()
        {
            // Receive data conversion
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var standardNode = new StandardNode();
            var conductivityConstantNode = new ConductivityConstantNode();
            var endPointNode = new EndPointNode();
            var temperatureNode = new TemperatureNode();
            var userIdNode = new UserIdNode();
            var endNode = new EndNode();

            // Configuring next nodes
            dateNode.SetNextNode(() => timeNode);

            timeNode.SetNextNode(() => sensorIdNode);

            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);

            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

            instrumentSerialNumberNode.SetNextNode(() => standardNode);

            standardNode.SetNextNode(() => conductivityConstantNode);

            // When StandardNode has stored "Enter Cell Constant" as the calibration unit, the
            // end-point and temperature lines are skipped and the user id comes next.
            conductivityConstantNode.SetNextNode(() =>
            {
                if (!this.parsedData.CalibrationUnit.Equals("Enter Cell Constant", StringComparison.Ordinal))
                {
                    return endPointNode;
                }

                return userIdNode;
            });

            endPointNode.SetNextNode(() => temperatureNode);

            temperatureNode.SetNextNode(() => userIdNode);

            userIdNode.SetNextNode(() => endNode);

            this.calibrationTreeRootNode = dateNode;
        }

        private void BuildIntervalDataDecisionTree()
        {
            // Receive data conversion
            var intervalDataNode = new IntervalDataNode();
            var endNode = new EndNode();

            // Configuring next nodes
            intervalDataNode.SetNextNode(() => endNode);

            // Each interval line is a full record on its own: one node parses it and the chain
            // ends, so every matching line leads to a save.
            this.intervalDataTreeRootNode = intervalDataNode;
        }

        /// <summary>
        /// Will decide the top level root node to be parsed
        /// </summary>
        /// <param name="stringResponse">The string response for deciding the measurement type</param>
        private void DecideRootNode(string stringResponse)
        {
            // The marker must match exactly, case-sensitively, with no extra whitespace.
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                // A measurement record arriving after interval lines keeps the parsed data from
                // those lines, so it can be saved together with them.
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                }

                this.nextNode = this.measurementTreeRootNode;
                this.measurementType = MeasurementTypes.Measurement;
                this.isProcessingStarted = true;
            }
            else if (!(this.nextNode is DateNode) &&
                    RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                // The DateNode check keeps the date line that follows "GLP" in a measurement
                // record from being taken as the start of a calibration record.
                this.Initialize();
                this.nextNode = this.calibrationTreeRootNode;
                this.measurementType = MeasurementTypes.Calibration;
                this.isProcessingStarted = true;
            }

            // This check is separate from the branches above, so an interval line always switches
            // to the interval tree. Earlier interval records survive until the type changes away
            // from IntervalMeasurement.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                // Only the first interval line after another record type clears the data; later
                // interval lines keep adding to the same ParsedData.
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
        /// This method will be called when parsing is completed to insert data to database
        /// </summary>
        private void SaveData()
        {
            // Any exception, including one thrown by an event handler, is logged and swallowed, so
            // Parse keeps working for later lines.
            try
            {
                var eventHandler = this.ParsingCompleted;
                // With no subscribers, nothing is stamped or sent and the timing fields stay
                // unchanged.
                if (eventHandler != null)
                {
                    if (this.isStartingReading)
                    {
                        this.perviousDateTime = DateTime.Now;
                        this.isStartingReading = false;
                    }

                    // Mode and type are written to both record objects, whichever one this record
                    // actually filled.
                    this.parsedData.CalibrationData.MeasurementMode =
                        this.parsedData.MeasurementData.MeasurementMode =
                        this.measurementMode;

                    this.parsedData.CalibrationData.MeasurementType =
                        this.parsedData.MeasurementData.MeasurementType =
                        this.measurementType;

                    if (this.measurementType == MeasurementTypes.Calibration)
                    {
                        this.parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        this.parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();

                        var lstCalibrationInstrumentData = new List<CalibrationInstrumentData>();

                        if (this.parsedData.BufferValueSets != null &&
                            this.parsedData.BufferValueSets.Any())
                        {
                            // Joins the non-blank values of every buffer set with "; "; for
                            // example, slopes "98.2", "" and "97.5" give "98.2; 97.5". Each unit
                            // is taken from the last set only.
                            this.parsedData.CalibrationData.BufferStandardValue = string.Join("; ", this.parsedData.BufferValueSets
                                                                                                                     .Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue))
                                                                                                                     .Select(data => data.BufferStandardValue));

                            this.parsedData.CalibrationData.BufferStandardUnit = this.parsedData.BufferValueSets.Last().BufferStandardUnit;

                            this.parsedData.CalibrationData.Slope = string.Join("; ", this.parsedData.BufferValueSets
                                                                                                      .Where(data => !string.IsNullOrWhiteSpace(data.Slope))
                                                                                                      .Select(data => data.Slope));

                            this.parsedData.CalibrationData.SlopeUnit = this.parsedData.BufferValueSets.Last().SlopeUnit;

                            this.parsedData.CalibrationData.SlopePercentage = string.Join("; ", this.parsedData.BufferValueSets
                                                                                                                .Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage))
                                                                                                                .Select(data => data.SlopePercentage));

                            this.parsedData.CalibrationData.SlopePercentageUnit = this.parsedData.BufferValueSets.Last().SlopePercentageUnit;

                            this.parsedData.CalibrationData.Offset = string.Join("; ", this.parsedData.BufferValueSets
                                                                                                      .Where(data => !string.IsNullOrWhiteSpace(data.Offset))
                                                                                                      .Select(data => data.Offset));

                            this.parsedData.CalibrationData.OffsetUnit = this.parsedData.BufferValueSets.Last().OffsetUnit;

                            // Buffer sets get measurement times 10/3 ms, 20/3 ms, 10 ms and so on
                            // after the calibration time, in list order.
                            double bufferMilliSeconds = 10d / 3;

                            this.parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.CalibrationData.PcDateTime;

                                data.MeasurementDateTime = this.parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);

                                // Links each buffer set to the calibration summary through the
                                // summary's InstrumentDataId.
                                data.ChildInstrumentDataId = this.parsedData.CalibrationData.InstrumentDataId;

                                data.MeasurementMode = this.measurementMode;

                                data.MeasurementType = this.measurementType;

                                data.InstrumentDataId = Guid.NewGuid();

                                bufferMilliSeconds = bufferMilliSeconds + (10d / 3);
                            });

                            lstCalibrationInstrumentData.AddRange(this.parsedData.BufferValueSets);
                        }

                        // The summary record is added after all buffer sets, so it is last in the
                        // list sent with the event.
                        lstCalibrationInstrumentData.Add(this.parsedData.CalibrationData);

                        eventHandler(
                          this,
                          new ParsingCompletedEventArgs(lstCalibrationInstrumentData));
                    }
                    else if (this.measurementType == MeasurementTypes.Measurement)
                    {
                        this.parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        this.parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                        List<MeasurementInstrumentData> lstMeasurementPhInstrumentData;

                        // Interval records are back-dated from the measurement time by the last
                        // gap between saves. For example, with 3 records and an interval of 5 s,
                        // the offsets are -15 s, -10 s and -5 s.
                        if (this.parsedData.IntervalDatas.Any())
                        {
                            var bufferSeconds = this.interval;
                            var id = this.parsedData.IntervalDatas.Count;
                            bufferSeconds = -bufferSeconds * id;

                            this.parsedData.IntervalDatas.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.MeasurementData.PcDateTime;

                                data.MeasurementDateTime = this.parsedData.MeasurementData.MeasurementDateTime.AddSeconds(bufferSeconds);

                                data.ChildInstrumentDataId = this.parsedData.MeasurementData.InstrumentDataId;

                                data.MeasurementMode = this.measurementMode;

                                data.MeasurementType = this.measurementType;

                                data.InstrumentDataId = Guid.NewGuid();

                                bufferSeconds = bufferSeconds + this.interval;
                            });
                        }

                        // After a measurement record, the next save starts a new timing reference
                        // instead of measuring the gap from this one.
                        this.isStartingReading = true;
                        lstMeasurementPhInstrumentData = this.parsedData.IntervalDatas;
                        // The measurement record goes after its interval records in the list sent
                        // with the event.
                        lstMeasurementPhInstrumentData.Add(this.parsedData.MeasurementData);

                        eventHandler(
                                this,
                                new ParsingCompletedEventArgs(lstMeasurementPhInstrumentData));
                    }

                    {
                        // Runs for every record type, including interval lines, which raise no
                        // event. It stores the rounded seconds since the previous save, or since
                        // this save began when the reference was just reset.
                        var now = DateTime.Now;
                        this.interval = (now - perviousDateTime).TotalSeconds;
                        this.interval = Math.Round(this.interval);
                        this.perviousDateTime = now;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// This method will initialize the parser
        /// to the default values
        /// </summary>
        public void Initialize()
        {
            // Public, so callers can reset the parser; the decision trees are kept and only the
            // collected data and the parsing position are cleared.
            this.parsedData.Initialize();
            this.measurementMode = MeasurementModes.Conductivity;
            this.measurementType = MeasurementTypes.Measurement;

            // Reseting the root node
            this.nextNode = new EmptyNode();
            // Processing stays off until DecideRootNode sees the next root line.
            this.isProcessingStarted = false;
        }
    }
}
