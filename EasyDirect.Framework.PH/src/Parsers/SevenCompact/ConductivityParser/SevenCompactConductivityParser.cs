/*
 * Turns the line-by-line text output of a SevenCompact conductivity meter into measurement and
 * calibration records. Each Parse call receives one line. DecideRootNode first checks whether that
 * line starts a new report (a GLP header, a calibration date line or an interval-data line) and,
 * if so, jumps to the matching node chain. The current node then consumes the line into the shared
 * ParsedData and returns the node expected for the next line. When a chain reaches its EndNode,
 * SaveData stamps ids, times, mode and type on the collected records and raises ParsingCompleted
 * with them.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    using System;
    using System.Linq;

    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.PH.BusinessObjects;
    using Framework.Core.Interfaces;
    using PH.Parsers.CommonNodes;

    /// <summary>
    ///     Class which represents the SevenCompact conductivity meter parser.
    /// </summary>
    public class SevenCompactConductivityParser : IParser
    {
        #region Fields

        /// <summary>
        /// Matches a whole line that is only a date in one of three shapes: a word of three or more
        /// letters, a dash, two digits, a dash and four digits; two digits, a dash, a word, a dash
        /// and four digits; or two digits, a slash, two digits, a slash and four digits. Such a
        /// line starts a calibration report.
        /// </summary>
        private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        /// <summary>
        /// Matches one interval reading: a value (exponent form, decimal with point or comma,
        /// integer, or dashes), a unit of at least two allowed characters, an optional comma, a
        /// temperature, a degree sign with C or F, and then MTC or ATC. For example, "1.413mS/cm
        /// 25.0°C ATC" matches.
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        

        /// <summary>
        ///     Structure which stores the parsed data.
        /// </summary>
        private readonly ParsedData parsedData;

        /// <summary>
        /// Nothing in this class sets any mode other than Conductivity. SaveData copies it onto every
        /// record it emits.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Conductivity;

        /// <summary>
        /// Selects which branch SaveData takes and whether a GLP line resets state. It is set by
        /// DecideRootNode and reset to Measurement by Initialize.
        /// </summary>
        private MeasurementTypes measurementType;

        /// <summary>
        /// Start of the chain for GLP-headed measurement reports.
        /// </summary>
        private BaseNode measurementTreeRootNode;

        /// <summary>
        /// Start of the chain for calibration reports, which begin with a date line.
        /// </summary>
        private BaseNode calibrationTreeRootNode;

        /// <summary>
        /// Start of the one-step chain for a single interval-data line.
        /// </summary>
        private BaseNode intervalDataTreeRootNode;

        /// <summary>
        /// The node that will consume the next line. After Initialize it is an EmptyNode until a
        /// root is chosen.
        /// </summary>
        private BaseNode nextNode;

        /// <summary>
        /// False after Initialize. Lines are processed only once a root node has been chosen.
        /// </summary>
        private bool processingStarted;

        /// <summary>
        /// When true, the next SaveData restarts interval timing from that moment. It is set back
        /// to true after each measurement record is emitted.
        /// </summary>
        private bool isStartingReading = true;

        /// <summary>
        /// Time of the previous SaveData call that produced records. Used to derive interval.
        /// </summary>
        private DateTime perviousDateTime;

        /// <summary>
        /// Rounded gap in seconds between successive SaveData calls. Measurement saves use it to
        /// backdate attached interval records.
        /// </summary>
        private double interval;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SevenCompactConductivityParser" /> class.
        /// </summary>
        public SevenCompactConductivityParser()
        {
            // parsedData must exist before Initialize runs, because Initialize calls
            // parsedData.Initialize. The tree lambdas read this.parsedData only when a node
            // advances, not while the trees are built.
            this.parsedData = new ParsedData();
            this.Initialize();
            this.BuildMeasurementDecisionTree();
            this.BuildCalibrationDecisionTree();
            this.BuildIntervalDataDecisionTree();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        ///     The event that is fired after the response is parsed.
        /// </summary>
        public event EventHandler<EasyDirect.Framework.Core.EventArguments.ParsingCompletedEventArgs> ParsingCompleted;

        #endregion Events

        #region Public Methods and Operators

        /// <summary>
        ///     Parses the received response from the PH meter.
        /// </summary>
        /// <param name="stringResponse"> The received response from the PH meter. </param>
        /// <returns> The parsed request. </returns>
        public object Parse(string stringResponse)
        {
            // A null line throws EasyDirectFatalException instead of reaching the regex checks.
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(stringResponse != null, $"{nameof(stringResponse)} is null");

            // May switch nextNode to a root node. The same line is then consumed by that root node
            // just below.
            this.DecideRootNode(stringResponse);

            if (this.processingStarted && this.nextNode != null)
            {
                this.nextNode = this.nextNode.ProcessAndReturnNextNode(stringResponse, this.parsedData);
            }

            // The chain hit a line it did not accept or a decider found no branch, so nothing is
            // saved for this line.
            if (this.nextNode is EmptyNode)
            {
                return string.Empty;
            }

            if (this.nextNode is EndNode && this.processingStarted)
            {
                this.SaveData();
            }

            // Always returns an empty string. Parsed records leave only through the
            // ParsingCompleted event.
            return string.Empty;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        ///     Method used to build the decision tree for measurement.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var resultNode = new ResultNode();
            var temperatureNode = new TemperatureNode();
            var measurementDeciderNode = new ConductivityMeasurementDeciderNode();
            var referenceTemperatureNode = new ReferenceTemperatureNode();

            var usedWaterNode = new ConductivityUsedWaterNode();
            var temperatureCorrectionNode = new TemperatureCorrectionNode();
            var endPointNode = new EndPointNode();

            var sensorIdNode = new SensorIdNode();
            var sensorSerialNumberNode = new SensorSerialNumberNode();
            var lastCalibrationNode = new LastCalibrationNode();
            var lastCalibrationTimeNode = new LastCalibrationTimeNode();

            var instrumentIdNode = new InstrumentIdNode();
            var instrumentSerialNumberNode = new InstrumentSerialNumberNode();
            var userIdNode = new UserIdNode();
            var emptyLineNode = new EmptyLineNode();

            var statusNode = new StatusNode();
            var calibrationRemainderNode = new CalibrationRemainderNode();
            var endNode = new EndNode();
            
            // A fixed order of report lines, from the GLP header through date, time, sample id,
            // result and temperature up to the decider.
            glpNode.SetNextNode(() => dateNode);
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sampleIdNode);
            sampleIdNode.SetNextNode(() => resultNode);
            resultNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => measurementDeciderNode);
            // The decider chooses the next node from whichever field it filled, checked in this
            // order: TdsFactor, Icumsa, ReferenceTemperature, EndpointFormat. The first non-empty
            // field wins. EndpointFormat jumps straight to the sensor block and skips the endpoint
            // line.
            measurementDeciderNode.SetNextNode(() =>
                {
                    if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.TdsFactor))
                    {
                        return referenceTemperatureNode;
                    }

                    if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.Icumsa))
                    {
                        return usedWaterNode;
                    }

                    if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.ReferenceTemperature))
                    {
                        return temperatureCorrectionNode;
                    }

                    if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.EndpointFormat))
                    {
                        return sensorIdNode;
                    }

                    // No known field was set, so an EmptyNode makes Parse return without saving.
                    return new EmptyNode();
                });
            
            // A TDS report has a reference temperature and a temperature correction. An ICUMSA
            // report has a used-water line. Both then meet at the endpoint line.
            referenceTemperatureNode.SetNextNode(() => temperatureCorrectionNode);
            usedWaterNode.SetNextNode(() => endPointNode);
            temperatureCorrectionNode.SetNextNode(() => endPointNode);

            endPointNode.SetNextNode(() => sensorIdNode);

            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => lastCalibrationNode);
            lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);
            lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);

            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => emptyLineNode);
            
            emptyLineNode.SetNextNode(() => statusNode);
            statusNode.SetNextNode(() => calibrationRemainderNode);
            calibrationRemainderNode.SetNextNode(() => endNode);

            // The GLP node is the entry point, so a measurement report's first line is the "GLP"
            // header itself.
            this.measurementTreeRootNode = glpNode;
        }

        /// <summary>
        ///     Method used to build the decision tree for calibration.
        /// </summary>
        private void BuildCalibrationDecisionTree()
        {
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

            // The date node is the entry point, so the date line that triggered calibration is
            // consumed as the first field.
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => standardNode);
            standardNode.SetNextNode(() => conductivityConstantNode);
            conductivityConstantNode.SetNextNode(() =>
                {
                    // StandardNode stores "Enter Cell Constant" in CalibrationUnit when the
                    // standard line reads that way. Such reports skip the endpoint and temperature
                    // lines and go straight to the user id.
                    if (this.parsedData.CalibrationUnit.Equals("Enter Cell Constant", StringComparison.Ordinal))
                    {
                        return userIdNode;
                    }
                    else
                    {
                        return endPointNode;
                    }
                });

            endPointNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);

            this.calibrationTreeRootNode = dateNode;
        }

        /// <summary>
        ///     Method used to build the decision tree for interval data.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var intervalDataNode = new IntervalDataNode();
            var endNode = new EndNode();

            // Each interval line is one complete report, so every such line reaches EndNode and
            // triggers SaveData.
            intervalDataNode.SetNextNode(() => endNode);

            this.intervalDataTreeRootNode = intervalDataNode;
        }

        /// <summary>
        ///     Method used to decide which root node to choose based on the parsed request.
        /// </summary>
        /// <param name="stringResponse">The string response received from the instruement.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0010:Add missing cases", Justification = "<Pending>")]
        private void DecideRootNode(string stringResponse)
        {
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                // If interval lines came before this GLP header, state is not reset. Whatever they
                // collected stays in parsedData, so the measurement save can emit it with this
                // report.
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                }

                this.nextNode = this.measurementTreeRootNode;
                this.measurementType = MeasurementTypes.Measurement;
                this.processingStarted = true;
            }
            else if (!(this.nextNode is DateNode) && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                // Reached only when the chain is not currently waiting for a date. This keeps the
                // date line inside a GLP report from being taken as the start of a calibration.
                this.Initialize();
                this.nextNode = this.calibrationTreeRootNode;
                this.measurementType = MeasurementTypes.Calibration;
                this.processingStarted = true;
            }

            // This check runs even after the branches above. An interval-data line always
            // overrides the chosen root.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                // Only the first interval line after other data resets state. Later interval lines
                // keep adding to the same parsedData.
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                    this.measurementType = MeasurementTypes.IntervalMeasurement;
                }

                this.nextNode = this.intervalDataTreeRootNode;
                this.processingStarted = true;
            }
        }

        /// <summary>
        ///     Method used to save the instrument data.
        /// </summary>
        private void SaveData()
        {
            try
            {
                // With no subscriber, nothing is stamped, no interval is measured and no event is
                // raised.
                var handler = this.ParsingCompleted;
                if (handler != null)
                {
                    // Starts the interval clock at the first save after construction or after a
                    // measurement record.
                    if (this.isStartingReading)
                    {
                        this.perviousDateTime = DateTime.Now;
                        this.isStartingReading = false;
                    }

                    // Mode and type go on both records regardless of branch. An
                    // IntervalMeasurement save matches neither branch below, so it raises no event
                    // and only updates the interval timing.
                    this.parsedData.CalibrationData.MeasurementMode = this.parsedData.MeasurementData.MeasurementMode = this.measurementMode;
                    this.parsedData.CalibrationData.MeasurementType = this.parsedData.MeasurementData.MeasurementType = this.measurementType;

                    if (this.measurementType == MeasurementTypes.Calibration)
                    {
                        this.parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        this.parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                        var calibrationInstrumentDataList = new System.Collections.Generic.List<CalibrationInstrumentData>();
                        // Every non-blank buffer value, slope, slope percentage and offset is
                        // joined with "; " into the single calibration record. Each unit is taken
                        // from the last buffer set only.
                        if (this.parsedData.BufferValueSets != null && this.parsedData.BufferValueSets.Any())
                        {
                            this.parsedData.CalibrationData.BufferStandardValue = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                            this.parsedData.CalibrationData.BufferStandardUnit = this.parsedData.BufferValueSets.Last().BufferStandardUnit;
                            this.parsedData.CalibrationData.Slope = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            this.parsedData.CalibrationData.SlopeUnit = this.parsedData.BufferValueSets.Last().SlopeUnit;
                            this.parsedData.CalibrationData.SlopePercentage = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                            this.parsedData.CalibrationData.SlopePercentageUnit = this.parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            this.parsedData.CalibrationData.Offset = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            this.parsedData.CalibrationData.OffsetUnit = this.parsedData.BufferValueSets.Last().OffsetUnit;

                            // Each buffer record is placed about 3.33 ms apart after the
                            // calibration time. With three buffers the offsets are about 3.33,
                            // 6.67 and 10 ms, which keeps the records in order without sharing a
                            // timestamp.
                            double bufferMilliSeconds = (20.0 / 6.0);
                            this.parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.CalibrationData.PcDateTime;
                                data.MeasurementDateTime = this.parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                // Each buffer record points to the calibration record through
                                // ChildInstrumentDataId. The calibration record is appended last
                                // in the list sent to handlers.
                                data.ChildInstrumentDataId = this.parsedData.CalibrationData.InstrumentDataId;
                                data.MeasurementMode = this.measurementMode;
                                data.MeasurementType = this.measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferMilliSeconds += (20.0 / 6.0);
                            });

                            calibrationInstrumentDataList.AddRange(this.parsedData.BufferValueSets);
                        }

                        calibrationInstrumentDataList.Add(this.parsedData.CalibrationData);

                        handler(this, new EasyDirect.Framework.Core.EventArguments.ParsingCompletedEventArgs(calibrationInstrumentDataList));
                    }
                    else if (this.measurementType == MeasurementTypes.Measurement)
                    {
                        this.parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        this.parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();

                        // Interval records are backdated from the measurement time in steps of the
                        // last computed interval. With interval 5 and three records, the start is
                        // -15, so they get -15, -10 and -5 seconds.
                        if (this.parsedData.IntervalDatas.Any())
                        {
                            double bufferSeconds = this.interval;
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
                                bufferSeconds += this.interval;
                            });
                        }

                        // The next save restarts interval timing, so the gap until the first
                        // following save is measured as about zero seconds.
                        this.isStartingReading = true;
                        // The measurement record is appended to parsedData's own IntervalDatas
                        // list. Handlers receive the interval records followed by the measurement.
                        var instrumentDataList = this.parsedData.IntervalDatas;

                        instrumentDataList.Add(this.parsedData.MeasurementData);

                        handler(this, new EasyDirect.Framework.Core.EventArguments.ParsingCompletedEventArgs(instrumentDataList));
                    }

                    // The interval is updated after the records are emitted. A measurement
                    // therefore backdates with the gap measured at an earlier save, never with the
                    // current one.
                    if (this.perviousDateTime != default(DateTime))
                    {
                        var now = DateTime.Now;
                        this.interval = Math.Round((now - this.perviousDateTime).TotalSeconds);
                        this.perviousDateTime = now;
                    }
                }
            }
            catch(Exception exception)
            {
                // Any failure while stamping records or inside a handler is logged and not
                // rethrown, so Parse still returns normally.
                Logger.LogError(exception);
            }
        }

        #endregion Methods

        /// <summary>
        ///     Initializes all the variables in this class.
        /// </summary>
        public void Initialize()
        {
            // Called before each new GLP report (unless interval data is pending), before each
            // calibration, and before the first of a run of interval lines.
            this.parsedData.Initialize();
            this.measurementMode = MeasurementModes.Conductivity;
            this.measurementType = MeasurementTypes.Measurement;
            // The EmptyNode, together with processingStarted being false, means no line is
            // processed until DecideRootNode picks a root.
            this.nextNode = new EmptyNode();
            this.processingStarted = false;
        }
    }
}
