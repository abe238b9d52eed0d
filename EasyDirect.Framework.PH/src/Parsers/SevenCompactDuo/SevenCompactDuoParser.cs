/*
 * Turns the line-by-line text output of a pH, ion and conductivity meter into business objects by
 * walking decision trees of nodes. The constructor builds three trees once: measurement records
 * that start at a GLP line, calibration records that start at a date line, and single
 * interval-data lines. Parse is called once per line. DecideRootNode picks or keeps the current
 * tree, then the current node consumes the line into the shared ParsedData and returns the next
 * node. When an EndNode is reached, SaveData stamps ids, times, mode and type and raises
 * ParsingCompleted. The decider lambdas read ParsedData at the moment they run, so branching
 * depends on what earlier lines of the same record stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.Framework.PH.Parsers.SevenCompactDuo.ConductivityParser;
using EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser;
using EasyDirect.PH.BusinessObjects;

// ReSharper disable once CheckNamespace
namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo
{
    /// <summary>
    /// The parser is stateful: one instance follows a single record across many Parse calls, so its
    /// lines have to arrive in order on the same instance.
    /// </summary>
    public class SevenCompactDuoParser : IParser
    {
        /// <summary>
        /// Matches a whole line that holds only a date in one of three shapes. The first is three
        /// or more word characters, two digits and four digits joined by dashes. The second is two
        /// digits, a word and four digits joined by dashes. The third is two-digit, two-digit and
        /// four-digit groups joined by slashes. Such a line starts a calibration record.
        /// </summary>
        private const string DateRegex =
            @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        /// <summary>
        /// Matches from the start of a line: a value (exponent form, decimal with point or comma,
        /// integer, or a run of dashes), then a unit of at least two characters from the listed
        /// set, an optional comma, a temperature, ø or ° with C or F, and ATC or MTC after
        /// whitespace. For example, '7.01pH 25.0°C ATC' matches with VAL 7.01, UNIT 'pH ' and TEMP
        /// 25.0.
        /// </summary>
        private const string IntervalDataRegex =
            @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        /// <summary>
        /// This is the single accumulator for the current record. It is readonly and never
        /// replaced, so the lambdas built in the constructor can read it for the parser's whole
        /// lifetime. Between records, Initialize calls InitializeDualChannel on it.
        /// </summary>
        private readonly ParsedData parsedData;
        /// <summary>
        /// Reset to Ph by Initialize; the decider lambdas switch it to PhIon or Conductivity while a
        /// record is walked, and SaveData stamps the final value onto every item it emits.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Ph;
        /// <summary>
        /// Holds Measurement, Calibration or IntervalMeasurement and selects the SaveData branch.
        /// An IntervalMeasurement value also stops a following GLP line from calling Initialize.
        /// </summary>
        private MeasurementTypes measurementType;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        /// <summary>
        /// This is the node that will consume the next line. It is an EmptyNode after Initialize or
        /// when a decider cannot place the record, and an EndNode once a record is complete.
        /// </summary>
        private BaseNode nextNode;
        /// <summary>
        /// Stays false until DecideRootNode recognises a starting line, so lines that arrive before
        /// one are not processed.
        /// </summary>
        private bool isProcessingStarted;
        /// <summary>
        /// Holds the seconds between the first two collected interval rows, rounded; it is written
        /// and read only in SaveData.
        /// </summary>
        private double interval;


        /// <summary>
        /// Raised only from SaveData, and only while there is a subscriber; Parse itself never
        /// returns data.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// Initialize runs before the trees are built. The trees are built once and reused for
        /// every record, and their lambdas read parsedData and set measurementMode at traversal
        /// time.
        /// </summary>
        public SevenCompactDuoParser()
        {
            this.parsedData = new ParsedData();
            this.Initialize();
            this.BuildMeasurementDecisionTree();
            this.BuildCalibrationDecisionTree();
            this.BuildIntervalDataDecisionTree();
        }

        /// <summary>
        /// Feeds one line. DecideRootNode runs first, so a starting line is processed in this same
        /// call by the root node of its own tree.
        /// </summary>
        public object Parse(string stringResponse)
        {
            // A null line is rejected before any parser state is touched.
            ContractChecks.Requires<EasyDirectFatalException>(stringResponse != null, "stringResponse is null");
            this.DecideRootNode(stringResponse);
            // If no record has started, the line is dropped and nextNode stays as it was.
            if (this.isProcessingStarted && this.nextNode != null)
            {
                this.nextNode = this.nextNode.ProcessAndReturnNextNode(stringResponse, this.parsedData);
            }

            // An EmptyNode means there is nothing to finish: either no record has started, or a
            // decider returned a fresh EmptyNode because the lines fit none of its branches.
            if (this.nextNode is EmptyNode)
            {
                return string.Empty;
            }

            // Reaching the EndNode completes the record and SaveData emits it. Errors from
            // SaveData are logged, not thrown, and both paths return string.Empty.
            if (this.nextNode is EndNode && this.isProcessingStarted)
            {
                this.SaveData();
            }

            return string.Empty;
        }

        /// <summary>
        /// Wires the measurement tree from the GLP root. The GLP, date, time and sample id lines
        /// lead to the result decider, which splits into a conductivity chain and a pH chain. Each
        /// chain has its own tail nodes from the sensor id to its EndNode.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var resultDeciderNode = new PhMeasurementResultDeciderNode();
            var resistivityNode = new ResistivityNode();
            var temperatureConductivityNode = new TemperatureNode();
            var conductivityMeasurementDeciderNode = new ConductivityMeasurementDeciderNode();
            var referenceTemperatureNode = new ReferenceTemperatureNode();
            var conductivityUsedWaterNode = new ConductivityUsedWaterNode();
            var temperatureCorrectionNode = new TemperatureCorrectionNode();
            var endPointConductivityNode = new EndPointNode();
            var sensorIdConductivityNode = new SensorIdNode();
            var sensorSerialNumberConductivityNode = new SensorSerialNumberNode();
            var lastCalibrationConductivityNode = new LastCalibrationNode();
            var lastCalibrationTimeConductivityNode = new LastCalibrationTimeNode();
            BaseNode instrumentIdConductivityNode = new InstrumentIdNode();
            var instrumentSerialNumberConductivityNode = new InstrumentSerialNumberNode();
            var userIdConductivityNode = new UserIdNode();
            var emptyLineConductivityNode = new EmptyLineNode();
            var statusConductivityNode = new StatusNode();
            var calibrationRemainderConductivityNode = new CalibrationRemainderNode();
            var endConductivityNode = new EndNode();

            // The conductivity chain reads resistivity, then temperature, then reaches a decider
            // that branches on which optional fields the earlier lines filled.
            resistivityNode.SetNextNode(() => temperatureConductivityNode);
            temperatureConductivityNode.SetNextNode(() => conductivityMeasurementDeciderNode);
            // The checks run in a fixed order. TdsFactor leads through reference temperature and
            // temperature correction, and Icumsa leads through the used-water line.
            // ReferenceTemperature goes straight to temperature correction, and an EndpointFormat
            // alone skips to the sensor id. If none of them is set, a fresh EmptyNode is returned,
            // which Parse treats as nothing to finish.
            conductivityMeasurementDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.TdsFactor))
                {
                    return referenceTemperatureNode;
                }

                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.Icumsa))
                {
                    return conductivityUsedWaterNode;
                }

                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.ReferenceTemperature))
                {
                    return temperatureCorrectionNode;
                }

                return !string.IsNullOrEmpty(this.parsedData.MeasurementData.EndpointFormat)
                    ? sensorIdConductivityNode
                    : new EmptyNode();
            });

            // All three optional branches meet again at the endpoint line, and from the sensor id
            // on the chain is linear down to its EndNode.
            referenceTemperatureNode.SetNextNode(() => temperatureCorrectionNode);
            conductivityUsedWaterNode.SetNextNode(() => endPointConductivityNode);
            temperatureCorrectionNode.SetNextNode(() => endPointConductivityNode);
            endPointConductivityNode.SetNextNode(() => sensorIdConductivityNode);
            sensorIdConductivityNode.SetNextNode(() => sensorSerialNumberConductivityNode);
            sensorSerialNumberConductivityNode.SetNextNode(() => lastCalibrationConductivityNode);
            lastCalibrationConductivityNode.SetNextNode(() => lastCalibrationTimeConductivityNode);
            lastCalibrationTimeConductivityNode.SetNextNode(() => instrumentIdConductivityNode);
            instrumentIdConductivityNode.SetNextNode(() => instrumentSerialNumberConductivityNode);
            instrumentSerialNumberConductivityNode.SetNextNode(() => userIdConductivityNode);
            userIdConductivityNode.SetNextNode(() => emptyLineConductivityNode);
            emptyLineConductivityNode.SetNextNode(() => statusConductivityNode);
            statusConductivityNode.SetNextNode(() => calibrationRemainderConductivityNode);
            calibrationRemainderConductivityNode.SetNextNode(() => endConductivityNode);

            // These pH chain nodes are separate instances from the conductivity ones above.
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

            // These header lines are common to every measurement record.
            glpNode.SetNextNode(() => dateNode);
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sampleIdNode);
            sampleIdNode.SetNextNode(() => resultDeciderNode);
            // Branches on what the result line stored. Conductivity mode goes to the conductivity
            // chain, and an ion type selects PhIon and the result line. A result unit equal, by
            // case-sensitive ordinal comparison, to one of UnitsFormV copies the result into the
            // mV fields and skips to temperature. A UnitsForRelativemV unit does the same copy but
            // reads an offset line first. Anything else expects a separate mV result line. The
            // mode set here is what SaveData stamps on every emitted item.
            resultDeciderNode.SetNextNode(() =>
            {
                if (this.parsedData.MeasurementData.MeasurementMode == MeasurementModes.Conductivity)
                {
                    this.measurementMode = MeasurementModes.Conductivity;
                    return resistivityNode;
                }

                if (!string.IsNullOrEmpty(this.parsedData.MeasurementData.IonType))
                {
                    this.measurementMode = MeasurementModes.PhIon;
                    return resultNode;
                }

                // A null ResultUnit fails both unit checks, so such records fall through to the mV
                // result line.
                if (ParserTokenConstants.UnitsFormV.Any(unit =>
                        this.parsedData.MeasurementData.ResultUnit != null &&
                        this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;
                    this.parsedData.MeasurementData.ResultInmVUnit = this.parsedData.MeasurementData.ResultUnit;
                    return temperatureNode;
                }

                if (ParserTokenConstants.UnitsForRelativemV.Any(unit =>
                        this.parsedData.MeasurementData.ResultUnit != null &&
                        this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
                {
                    this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;
                    this.parsedData.MeasurementData.ResultInmVUnit = this.parsedData.MeasurementData.ResultUnit;
                    return offsetNode;
                }

                return mvresultNode;
            });

            resultNode.SetNextNode(() => mvresultNode);
            // While CalibrationData.TemperatureCaptureMode is empty, the pH chain continues with
            // temperature. Once it is filled, the record switches to Conductivity and joins the
            // conductivity decider, so its remaining lines are read by the conductivity chain.
            mvresultNode.SetNextNode(() =>
            {
                if (string.IsNullOrEmpty(this.parsedData.CalibrationData.TemperatureCaptureMode))
                {
                    return temperatureNode;
                }

                this.measurementMode = MeasurementModes.Conductivity;
                return conductivityMeasurementDeciderNode;
            });

            offsetNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => endPointNode);
            endPointNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            // Records whose result unit is one of the mV or relative mV units skip the
            // last-calibration and last-calibration-time nodes and go straight to the instrument
            // id.
            sensorSerialNumberNode.SetNextNode(() =>
            {
                if (ParserTokenConstants.UnitsFormV.Any(unit =>
                        this.parsedData.MeasurementData.ResultUnit != null &&
                        this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)) ||
                    ParserTokenConstants.UnitsForRelativemV.Any(unit =>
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
            userIdNode.SetNextNode(() => emptyLineNode);
            emptyLineNode.SetNextNode(() => statusNode);
            statusNode.SetNextNode(() => calibrationRemainderNode);
            calibrationRemainderNode.SetNextNode(() => endNode);

            this.measurementTreeRootNode = glpNode;
        }

        /// <summary>
        /// Wires the calibration tree rooted at the date node. The header lines run through the
        /// sensor and instrument ids into an ion decider, which picks a pH-ion, conductivity or
        /// plain pH path; the pH path can repeat its buffer lines.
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
            var conductivityConstantNode = new ConductivityConstantNode();
            var endPointconductivityNode = new EndPointNode();
            var temperatureconductivityNode = new TemperatureNode();
            BaseNode userIdconductivityNode = new UserIdNode();
            var endconductivityNode = new EndNode();

            // Unless the calibration unit is exactly "Enter Cell Constant", the endpoint and
            // temperature lines follow; in that case they are skipped. Initialize never leaves
            // CalibrationUnit null.
            conductivityConstantNode.SetNextNode(() =>
            {
                if (!this.parsedData.CalibrationUnit.Equals("Enter Cell Constant", StringComparison.Ordinal))
                {
                    return endPointconductivityNode;
                }

                return userIdconductivityNode;
            });

            endPointconductivityNode.SetNextNode(() => temperatureconductivityNode);
            temperatureconductivityNode.SetNextNode(() => userIdconductivityNode);
            userIdconductivityNode.SetNextNode(() => endconductivityNode);

            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => calibrationIonDeciderNode);
            // A calibration ion type selects PhIon and the unit line, and a Standard selects
            // Conductivity and the cell constant line. With neither, the plain pH buffer lines
            // start at the mV result, and the mode stays Ph from the Initialize call that began
            // this calibration.
            calibrationIonDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(this.parsedData.CalibrationData.IonType))
                {
                    this.measurementMode = MeasurementModes.PhIon;
                    return calibrationUnitNode;
                }

                if (!string.IsNullOrEmpty(this.parsedData.CalibrationData.Standard))
                {
                    this.measurementMode = MeasurementModes.Conductivity;
                    return conductivityConstantNode;
                }

                return resultmVNode;
            });

            BaseNode bufferStandardDeciderNode = new PhCalibrationBufferStandardDeciderNode();
            BaseNode temperatureCalibrationNode = new TemperatureCalibrationNode();
            var calibrationSlopeDeciderNode = new PhCalibrationSlopeDeciderNode();
            var slopePercentageCalibrationNode = new SlopePercentageCalibrationNode();
            var offsetCalibrationNode = new OffsetCalibrationNode();
            var calibrationModeNode = new CalibrationModeNode();
            BaseNode endPointNode = new EndPointNode();
            BaseNode userIdNode = new UserIdNode();
            var endNode = new EndNode();

            // While no calibration mode line has been read, another buffer's mV result follows;
            // once CalibrationMode is set, control leaves for the endpoint line.
            bufferStandardDeciderNode.SetNextNode(() =>
            {
                if (string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode))
                {
                    return resultmVNode;
                }

                return endPointNode;
            });

            // Each buffer is read as an mV result line followed by a temperature line.
            resultmVNode.SetNextNode(() => temperatureCalibrationNode);
            temperatureCalibrationNode.SetNextNode(() => calibrationSlopeDeciderNode);
            // If no buffer list exists or the latest buffer set has a slope, the slope percentage
            // is read next. Otherwise the next buffer's mV result follows directly.
            calibrationSlopeDeciderNode.SetNextNode(() =>
                this.parsedData.BufferValueSets == null ||
                !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope)
                    ? slopePercentageCalibrationNode
                    : resultmVNode);
            slopePercentageCalibrationNode.SetNextNode(() => offsetCalibrationNode);
            // The same slope test decides what follows the offset line. A slope on the latest set
            // leads to calibration mode, endpoint, user id and the EndNode; otherwise control
            // returns to the buffer standard decider.
            offsetCalibrationNode.SetNextNode(() =>
                this.parsedData.BufferValueSets == null ||
                !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope)
                    ? calibrationModeNode
                    : bufferStandardDeciderNode);
            calibrationModeNode.SetNextNode(() => endPointNode);
            endPointNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);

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

            // After the calibration unit line of an ion calibration, parsing goes to the second
            // buffer standard decider. Like the first, it goes to the mV result line while no
            // calibration mode has been read, and to the endpoint line otherwise.
            calibrationUnitNode.SetNextNode(() => bufferStandardDeciderNodeIon);
            bufferStandardDeciderNodeIon.SetNextNode(() =>
            {
                if (string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode))
                {
                    return resultmVNode;
                }

                return endPointNode;
            });

            resultmVNodeIon.SetNextNode(() => temperatureCalibrationNodeIon);
            temperatureCalibrationNodeIon.SetNextNode(() => calibrationSlopeDeciderNodeIon);
            calibrationSlopeDeciderNodeIon.SetNextNode(() =>
                this.parsedData.BufferValueSets == null ||
                !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope)
                    ? slopePercentageCalibrationNodeIon
                    : resultmVNodeIon);
            slopePercentageCalibrationNodeIon.SetNextNode(() => offsetCalibrationNodeIon);
            offsetCalibrationNodeIon.SetNextNode(() =>
                this.parsedData.BufferValueSets == null ||
                !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope)
                    ? calibrationModeNodeIon
                    : bufferStandardDeciderNodeIon);
            calibrationModeNodeIon.SetNextNode(() => endPointNodeIon);
            endPointNodeIon.SetNextNode(() => userIdNodeIon);
            userIdNodeIon.SetNextNode(() => endNodeIon);

            // Every calibration record starts at the date node, which also consumes the very line
            // that DecideRootNode matched.
            this.calibrationTreeRootNode = dateNode;
        }

        /// <summary>
        /// Each interval line is a one-line record: the data node, then an EndNode. SaveData emits
        /// nothing for the IntervalMeasurement type, so whatever the data node stores stays in
        /// parsedData for a later measurement record.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var dataNode = new IntervalDataNode();
            var endNode = new EndNode();
            dataNode.SetNextNode(() => endNode);
            this.intervalDataTreeRootNode = dataNode;
        }

        /// <summary>
        /// Chooses the tree for the incoming line and resets state when a new record begins.
        /// </summary>
        private void DecideRootNode(string stringResponse)
        {
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                // A GLP line that follows interval lines keeps what they collected, so SaveData
                // can emit those rows with the measurement. Any other GLP line starts from a clean
                // state.
                if (this.measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    this.Initialize();
                }

                this.nextNode = this.measurementTreeRootNode;
                this.measurementType = MeasurementTypes.Measurement;
                this.isProcessingStarted = true;
            }
            else if (!(this.nextNode is DateNode) && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                // This runs only when the parser is not already waiting on a DateNode. The
                // measurement tree's GLP node leads to a DateNode, so the date line right after
                // GLP stays in the measurement record.
                this.Initialize();
                this.nextNode = this.calibrationTreeRootNode;
                this.measurementType = MeasurementTypes.Calibration;
                this.isProcessingStarted = true;
            }

            // This check is independent of the two branches above, so an interval line always
            // switches to the interval tree. Consecutive interval lines share one Initialize and
            // accumulate.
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
        /// Emits the finished record through ParsingCompleted. With no subscriber nothing is
        /// stamped or raised, and any exception is logged and swallowed.
        /// </summary>
        private void SaveData()
        {
            try
            {
                if (this.ParsingCompleted != null)
                {
                    // The chained assignment gives both data objects the parser's mode and type,
                    // and the Conductivity test further down reads the mode set here.
                    this.parsedData.CalibrationData.MeasurementMode =
                        this.parsedData.MeasurementData.MeasurementMode = this.measurementMode;
                    this.parsedData.CalibrationData.MeasurementType =
                        this.parsedData.MeasurementData.MeasurementType = this.measurementType;
                    if (this.measurementType == MeasurementTypes.Calibration)
                    {
                        this.parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        this.parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                        var dataList = new List<CalibrationInstrumentData>();
                        if (this.parsedData.BufferValueSets != null && this.parsedData.BufferValueSets.Any())
                        {
                            // Non-blank per-buffer values are joined with '; ', and the units come
                            // from the last set. For example, standards '4.01', blank and '7.00'
                            // become '4.01; 7.00'.
                            this.parsedData.CalibrationData.BufferStandardValue = string.Join("; ",
                                this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue))
                                    .Select(data => data.BufferStandardValue));
                            this.parsedData.CalibrationData.BufferStandardUnit =
                                this.parsedData.BufferValueSets.Last().BufferStandardUnit;

                            this.parsedData.CalibrationData.Slope = string.Join("; ",
                                this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            this.parsedData.CalibrationData.SlopeUnit =
                                this.parsedData.BufferValueSets.Last().SlopeUnit;

                            this.parsedData.CalibrationData.SlopePercentage = string.Join("; ",
                                                                                 this.parsedData.BufferValueSets.Where(
                                                                                         data =>
                                                                                             !string.IsNullOrWhiteSpace(data.SlopePercentage))
                                                                                     .Select(data => data.SlopePercentage));
                            this.parsedData.CalibrationData.SlopePercentageUnit =
                                this.parsedData.BufferValueSets.Last().SlopePercentageUnit;

                            this.parsedData.CalibrationData.Offset = string.Join("; ",
                                this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            this.parsedData.CalibrationData.OffsetUnit =
                                this.parsedData.BufferValueSets.Last().OffsetUnit;

                            // Each buffer set is timed about 3.33 ms after the one before it,
                            // starting one step after the calibration time. Three sets land at
                            // about +3.33, +6.67 and +10 ms, so they keep their order by time.
                            var bufferMilliSeconds = 3.3333333333333335;
                            this.parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.CalibrationData.PcDateTime;
                                data.MeasurementDateTime =
                                    this.parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                // Links each buffer row to the calibration record's id generated
                                // above.
                                data.ChildInstrumentDataId = this.parsedData.CalibrationData.InstrumentDataId;
                                data.MeasurementMode = this.measurementMode;
                                data.MeasurementType = this.measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferMilliSeconds += 3.3333333333333335;
                            });
                            dataList.AddRange(this.parsedData.BufferValueSets);
                        }

                        // The calibration record goes last in the list, after its buffer rows.
                        dataList.Add(this.parsedData.CalibrationData);
                        this.ParsingCompleted(this,
                            new ParsingCompletedEventArgs(dataList));
                    }
                    else if (this.measurementType == MeasurementTypes.Measurement)
                    {
                        this.parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        this.parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                        // Conductivity measurements collect their rows in a separate list from the
                        // other modes.
                        var intervalDataList =
                            this.parsedData.MeasurementData.MeasurementMode == MeasurementModes.Conductivity
                                ? this.parsedData.ConductivityIntervalDatas
                                : this.parsedData.IntervalDatas;
                        // Rows are back-dated from the measurement time using the spacing of the
                        // first two rows. For example, three rows 10 s apart get offsets of -30,
                        // -20 and -10 s, so the last row sits one interval before the measurement.
                        // A single row gets interval 0 and the measurement's own time.
                        if (intervalDataList.Any())
                        {
                            var firstDateTime = intervalDataList.FirstOrDefault()?.MeasurementDateTime;
                            DateTime? secondDateTime = null;
                            if (intervalDataList.Count > 1)
                            {
                                secondDateTime = intervalDataList[1].MeasurementDateTime;
                            }

                            this.interval = firstDateTime != null && secondDateTime != null
                                ? Math.Round((secondDateTime.Value - firstDateTime.Value).TotalSeconds)
                                : 0;
                            var intervalDataCount = this.parsedData.MeasurementData.MeasurementMode == MeasurementModes.Conductivity
                                ? this.parsedData.ConductivityIntervalDatas.Count
                                : this.parsedData.IntervalDatas.Count;
                            var bufferSeconds = -(this.interval * intervalDataCount);
                            intervalDataList.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.MeasurementData.PcDateTime;
                                data.MeasurementDateTime =
                                    this.parsedData.MeasurementData.MeasurementDateTime.AddSeconds(bufferSeconds);
                                data.ChildInstrumentDataId = this.parsedData.MeasurementData.InstrumentDataId;
                                data.MeasurementMode = this.measurementMode;
                                data.MeasurementType = this.measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferSeconds += this.interval;
                            });
                        }

                        // The parser's list is replaced by a new empty one before the measurement
                        // is appended. The emitted list then holds only this record's rows, and
                        // the next record starts empty.
                        if (this.parsedData.MeasurementData.MeasurementMode == MeasurementModes.Conductivity)
                        {
                            this.parsedData.ConductivityIntervalDatas = new List<MeasurementInstrumentData>();
                        }
                        else
                        {
                            this.parsedData.IntervalDatas = new List<MeasurementInstrumentData>();
                        }

                        // The measurement record is appended last, after its rows.
                        intervalDataList.Add(this.parsedData.MeasurementData);
                        this.ParsingCompleted(this, new ParsingCompletedEventArgs(intervalDataList));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Public, and also called from the constructor and DecideRootNode. It returns the parser
        /// to idle: Ph mode, Measurement type, an EmptyNode cursor and processing not started, so
        /// lines are ignored until a starting line arrives.
        /// </summary>
        public void Initialize()
        {
            this.parsedData.InitializeDualChannel();
            this.measurementMode = MeasurementModes.Ph;
            this.measurementType = MeasurementTypes.Measurement;
            this.nextNode = new EmptyNode();
            this.isProcessingStarted = false;
        }
    }
}
