/*
 * Parses a dissolved-oxygen meter's output one line per Parse call. Each line is routed through
 * one of three linked node chains (a GLP measurement, a calibration or an interval reading), and
 * all three chains fill one shared ParsedData. DecideRootNode runs first and may reset state and
 * jump to a chain's root, so the root node consumes the very line that started it. When a chain
 * returns its EndNode, SaveData stamps times and IDs and raises ParsingCompleted with the
 * collected records. Interval readings are kept across lines and are emitted only together with
 * the GLP measurement that follows them.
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
using EasyDirect.PH.BusinessObjects;
using EasyDirectFrameworkCoreEventArguments = EasyDirect.Framework.Core.EventArguments;
using EasyDirectFrameworkCoreInterfaces = EasyDirect.Framework.Core.Interfaces;
using EasyDirectFrameworkPHParsersCommonNodes = EasyDirect.Framework.PH.Parsers.CommonNodes;

namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.DissolvedOxygenParser
{
    public class Seven2GoDoParser : IParser
    {
        /// <summary>
        /// Matches a line consisting only of a date in one of three shapes: a word of three or more
        /// characters, two digits and four digits joined by hyphens; two digits, a word and four
        /// digits joined by hyphens; or two, two and four digits joined by slashes.
        /// </summary>
        private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        /// <summary>
        /// Matches one interval reading: a value (scientific, decimal, integer or a run of dashes),
        /// a unit of two or more characters, the temperature with a ø or ° unit, ATC or MTC, and a
        /// pressure in mbar, hPa, torr, atm or mmHg. At least one whitespace must follow the
        /// pressure unit, and any remaining text goes to COMP.
        /// </summary>
        private const string IntervalDataRegex =
            @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)\s*(?<PRESSURE>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<PRESSURE_UNIT>(?i:mbar)|(?i:hpa)|(?i:torr)|(?i:atm)|(?i:mmhg))\s+(?<COMP>.*)$";

        private readonly ParsedData parsedData;
        private MeasurementTypes measurementType;
        /// <summary>
        /// Initialize resets this to Do, and nothing else assigns it.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Do;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        /// <summary>
        /// The node that will consume the next line; Initialize sets it to an EmptyNode.
        /// </summary>
        private BaseNode nextNode;
        /// <summary>
        /// Stays false after Initialize until a chain root is chosen, so lines arriving before any
        /// start marker are not processed.
        /// </summary>
        private bool isProcessingStarted;
        /// <summary>
        /// These three fields track wall-clock time between SaveData calls; interval holds the
        /// rounded gap in seconds and is used to back-date interval readings.
        /// </summary>
        private DateTime perviousDateTime;
        private bool isStartingReading = true;
        private double interval;

        /// <summary>
        /// parsedData must exist before Initialize runs because Initialize resets it, and the
        /// selector lambdas in the calibration tree read it later.
        /// </summary>
        public Seven2GoDoParser()
        {
            parsedData = new ParsedData();
            Initialize();
            BuildMeasurementDecisionTree();
            BuildCalibrationDecisionTree();
            BuildIntervalDataDecisionTree();
        }

        public event EventHandler<EasyDirectFrameworkCoreEventArguments.ParsingCompletedEventArgs> ParsingCompleted;

        public object Parse(string stringResponse)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(
                stringResponse != null,
                "stringResponse is null");

            // This may replace nextNode with a chain root before processing, which is why a "GLP"
            // or date line is handled by the root node itself.
            DecideRootNode(stringResponse);

            if (isProcessingStarted && nextNode != null)
            {
                nextNode =
                    nextNode.ProcessAndReturnNextNode(stringResponse, parsedData);
            }

            switch (nextNode)
            {
                case EasyDirectFrameworkPHParsersCommonNodes.EmptyNode _:
                    // An EmptyNode means the line was not recognised or no chain has started; the
                    // caller gets an empty string and nothing is saved.
                    return string.Empty;
                // Records are emitted on the same call in which the final node hands back the
                // EndNode; every path returns an empty string, so results reach callers only
                // through ParsingCompleted.
                case EasyDirectFrameworkPHParsersCommonNodes.EndNode _ when isProcessingStarted:
                    SaveData();
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a strictly linear chain, so the GLP printout lines must arrive in exactly this
        /// order, from the "GLP" marker to the user ID.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            #region Nodes

            EasyDirectFrameworkPHParsersCommonNodes.GlpNode startGlpNode = new EasyDirectFrameworkPHParsersCommonNodes.GlpNode();
            EasyDirectFrameworkPHParsersCommonNodes.DateNode startDateNode = new EasyDirectFrameworkPHParsersCommonNodes.DateNode();
            EasyDirectFrameworkPHParsersCommonNodes.TimeNode timeNode = new EasyDirectFrameworkPHParsersCommonNodes.TimeNode();
            EasyDirectFrameworkPHParsersCommonNodes.SampleIdNode sampleIdNode = new EasyDirectFrameworkPHParsersCommonNodes.SampleIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.ResultNode resultNode = new EasyDirectFrameworkPHParsersCommonNodes.ResultNode();
            EasyDirectFrameworkPHParsersCommonNodes.TemperatureNode temperatureNode = new EasyDirectFrameworkPHParsersCommonNodes.TemperatureNode();
            EasyDirectFrameworkPHParsersCommonNodes.PressureNode pressureNode = new EasyDirectFrameworkPHParsersCommonNodes.PressureNode();
            EasyDirectFrameworkPHParsersCommonNodes.EndPointNode endPointNode = new EasyDirectFrameworkPHParsersCommonNodes.EndPointNode();
            EasyDirectFrameworkPHParsersCommonNodes.SensorIdNode sensorIdNode = new EasyDirectFrameworkPHParsersCommonNodes.SensorIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.SensorSerialNumberNode sensorSerialNumberNode = new EasyDirectFrameworkPHParsersCommonNodes.SensorSerialNumberNode();
            EasyDirectFrameworkPHParsersCommonNodes.LastCalibrationNode lastCalibrationNode = new EasyDirectFrameworkPHParsersCommonNodes.LastCalibrationNode();
            EasyDirectFrameworkPHParsersCommonNodes.LastCalibrationTimeNode lastCalibrationTimeNode = new EasyDirectFrameworkPHParsersCommonNodes.LastCalibrationTimeNode();
            BaseNode instrumentIdNode = new EasyDirectFrameworkPHParsersCommonNodes.InstrumentIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.InstrumentSerialNumberNode instrumentSerialNumberNode = new EasyDirectFrameworkPHParsersCommonNodes.InstrumentSerialNumberNode();
            EasyDirectFrameworkPHParsersCommonNodes.UserIdNode userIdNode = new EasyDirectFrameworkPHParsersCommonNodes.UserIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.EndNode endNode = new EasyDirectFrameworkPHParsersCommonNodes.EndNode();

            #endregion

            // Links are lambdas that return the captured local nodes, so each successor is looked
            // up only when a node finishes processing.
            startGlpNode.SetNextNode(() => startDateNode);
            startDateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sampleIdNode);
            sampleIdNode.SetNextNode(() => resultNode);
            resultNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => pressureNode);
            pressureNode.SetNextNode(() => endPointNode);
            endPointNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => lastCalibrationNode);
            lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);
            lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);

            measurementTreeRootNode = startGlpNode;
        }

        /// <summary>
        /// The calibration chain starts at a date node because DecideRootNode opens a calibration
        /// when a date line arrives.
        /// </summary>
        private void BuildCalibrationDecisionTree()
        {
            #region Nodes

            EasyDirectFrameworkPHParsersCommonNodes.DateNode startDateNode = new EasyDirectFrameworkPHParsersCommonNodes.DateNode();
            EasyDirectFrameworkPHParsersCommonNodes.TimeNode timeNode = new EasyDirectFrameworkPHParsersCommonNodes.TimeNode();
            EasyDirectFrameworkPHParsersCommonNodes.SensorIdNode sensorIdNode = new EasyDirectFrameworkPHParsersCommonNodes.SensorIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.SensorSerialNumberNode sensorSerialNumberNode = new EasyDirectFrameworkPHParsersCommonNodes.SensorSerialNumberNode();
            EasyDirectFrameworkPHParsersCommonNodes.InstrumentIdNode instrumentIdNode = new EasyDirectFrameworkPHParsersCommonNodes.InstrumentIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.InstrumentSerialNumberNode instrumentSerialNumberNode = new EasyDirectFrameworkPHParsersCommonNodes.InstrumentSerialNumberNode();
            StandardNode standardNode = new StandardNode();
            EasyDirectFrameworkPHParsersCommonNodes.TemperatureCalibrationNode temperatureCalibrationNode = new EasyDirectFrameworkPHParsersCommonNodes.TemperatureCalibrationNode();
            EasyDirectFrameworkPHParsersCommonNodes.PressureCalibrationNode pressureCalibrationNode = new EasyDirectFrameworkPHParsersCommonNodes.PressureCalibrationNode();
            DissolvedOxygenCalibrationSlopeDeciderNode doCalibSlopeDeciderNode = new DissolvedOxygenCalibrationSlopeDeciderNode();
            BaseNode doCalibOffsetDeciderNode = new DissolvedOxygenCalibrationOffsetDeciderNode();
            BaseNode endPointNode = new EasyDirectFrameworkPHParsersCommonNodes.EndPointNode();
            BaseNode userIdNode = new EasyDirectFrameworkPHParsersCommonNodes.UserIdNode();
            EasyDirectFrameworkPHParsersCommonNodes.EndNode endNode = new EasyDirectFrameworkPHParsersCommonNodes.EndNode();

            #endregion

            startDateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => standardNode);
            standardNode.SetNextNode(() => temperatureCalibrationNode);
            temperatureCalibrationNode.SetNextNode(() => pressureCalibrationNode);
            pressureCalibrationNode.SetNextNode(() => doCalibSlopeDeciderNode);
            // Trace of a two-point calibration: StandardNode adds set 1, and the slope decider
            // then gets "Zero point standard" and adds set 2. With a count of 2 and an empty
            // slope, the selector goes back to temperature. On the next pass the slope line fills
            // set 2, and because its slope is now set, the selector moves on to the offset node. A
            // single-point calibration (count 1) goes straight to the offset node.
            doCalibSlopeDeciderNode.SetNextNode(
                () =>
                {
                    if (parsedData.BufferValueSets == null || parsedData.BufferValueSets.Count != 2
                    || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().SlopePercentage))
                    {
                        return doCalibOffsetDeciderNode;
                    }

                    return temperatureCalibrationNode;
                });
            // When CalibrationData already holds an endpoint format, the endpoint line is skipped
            // and the user ID is read next.
            doCalibOffsetDeciderNode.SetNextNode(
                () =>
                {
                    return string.IsNullOrEmpty(parsedData.CalibrationData.EndpointFormat)
                    ? endPointNode
                    : userIdNode;
                });

            endPointNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);

            calibrationTreeRootNode = startDateNode;
        }

        /// <summary>
        /// Each interval reading is a single line, so this chain is one data node followed by the
        /// end node.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            IntervalWithPressureDataNode intervalWithPressureDataNode = new IntervalWithPressureDataNode();
            EasyDirectFrameworkPHParsersCommonNodes.EndNode endNode = new EasyDirectFrameworkPHParsersCommonNodes.EndNode();

            intervalWithPressureDataNode.SetNextNode(() => endNode);

            intervalDataTreeRootNode = intervalWithPressureDataNode;
        }

        /// <summary>
        /// Chooses a chain root from the line's content; a line that matches none of the patterns
        /// leaves the current node in place.
        /// </summary>
        private void DecideRootNode(string stringResponse)
        {
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                // Interval readings collected before a GLP printout are kept rather than reset, so
                // SaveData can attach them to this measurement.
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                }

                nextNode = measurementTreeRootNode;
                measurementType = MeasurementTypes.Measurement;
                isProcessingStarted = true;
            }
            else if (!(nextNode is DateNode)
            && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                // This branch is reached only when the current node is not a DateNode; that keeps
                // the date line expected right after "GLP" in the measurement chain from
                // restarting as a calibration.
                Initialize();
                nextNode = calibrationTreeRootNode;
                measurementType = MeasurementTypes.Calibration;
                isProcessingStarted = true;
            }

            // This check is separate from the branches above. The first interval line after other
            // data resets the state, while later interval lines keep the accumulated interval
            // data.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                    measurementType = MeasurementTypes.IntervalMeasurement;
                }

                nextNode = intervalDataTreeRootNode;
                isProcessingStarted = true;
            }
        }

        /// <summary>
        /// Emits the finished record set; with no subscriber nothing is emitted, and the interval
        /// timing is not updated either.
        /// </summary>
        private void SaveData()
        {
            try
            {
                EventHandler<EasyDirectFrameworkCoreEventArguments.ParsingCompletedEventArgs> localParseCompleted = ParsingCompleted;
                if (localParseCompleted != null)
                {
                    // The first save after a GLP measurement sets the timing baseline, so the
                    // interval computed at the end of this call is about zero.
                    if (isStartingReading)
                    {
                        perviousDateTime = DateTime.Now;
                        isStartingReading = false;
                    }

                    // MeasurementData and CalibrationData both receive the same mode and type,
                    // whichever one is being emitted.
                    parsedData.CalibrationData.MeasurementMode = parsedData.MeasurementData.MeasurementMode = measurementMode;
                    parsedData.CalibrationData.MeasurementType = parsedData.MeasurementData.MeasurementType = measurementType;
                    // An interval save (type IntervalMeasurement) matches neither branch: it emits
                    // nothing and only refreshes the interval timing below.
                    if (measurementType == MeasurementTypes.Calibration)
                    {
                        parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                        List<CalibrationInstrumentData> setInstrumentData = new List<CalibrationInstrumentData>();
                        // With no buffer sets, only the calibration record itself is emitted, and
                        // its summary fields stay as they were parsed.
                        if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Any())
                        {
                            // Non-blank values are joined in set order, so standards "100" and "0"
                            // become "100; 0"; each unit is copied from the last set only.
                            parsedData.CalibrationData.BufferStandardValue = string.Join(
                                "; ",
                                parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue))
                                .Select(data => data.BufferStandardValue));
                            parsedData.CalibrationData.BufferStandardUnit = parsedData.BufferValueSets.Last().BufferStandardUnit;
                            parsedData.CalibrationData.Slope = string.Join(
                                "; ",
                                parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope))
                                .Select(data => data.Slope));
                            parsedData.CalibrationData.SlopeUnit = parsedData.BufferValueSets.Last().SlopeUnit;
                            parsedData.CalibrationData.SlopePercentage = string.Join(
                                "; ",
                                parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage))
                                .Select(data => data.SlopePercentage));
                            parsedData.CalibrationData.SlopePercentageUnit = parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            parsedData.CalibrationData.Offset = string.Join(
                                "; ",
                                parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset))
                                .Select(data => data.Offset));
                            parsedData.CalibrationData.OffsetUnit = parsedData.BufferValueSets.Last().OffsetUnit;
                            // Each set is stamped at the calibration time plus about 3.33 ms, then
                            // 6.67 ms, and so on, giving the sets distinct, ascending times in
                            // list order. Each set is linked to the calibration record through
                            // ChildInstrumentDataId.
                            double bufferMilliSeconds = 3.33333333333333333;
                            parsedData.BufferValueSets.ForEach(
                                (data) =>
                                {
                                    data.PcDateTime = parsedData.CalibrationData.PcDateTime;
                                    data.MeasurementDateTime = parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                    data.ChildInstrumentDataId = parsedData.CalibrationData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = Guid.NewGuid();
                                    bufferMilliSeconds = bufferMilliSeconds + 3.33333333333333333;
                                });
                            setInstrumentData.AddRange(parsedData.BufferValueSets);
                        }

                        // The calibration record is always placed after its buffer sets in the
                        // emitted list.
                        setInstrumentData.Add(parsedData.CalibrationData);
                        localParseCompleted(this, new EasyDirectFrameworkCoreEventArguments.ParsingCompletedEventArgs(setInstrumentData));
                    }
                    else if (measurementType == MeasurementTypes.Measurement)
                    {
                        parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                        if (parsedData.IntervalDatas.Any())
                        {
                            // Readings are back-dated from the measurement time using the last
                            // interval: with interval 5 and three readings, bufferSeconds starts
                            // at -15, so they get -15 s, -10 s and -5 s.
                            double bufferSeconds = interval;
                            int id = parsedData.IntervalDatas.Count;
                            bufferSeconds = -(bufferSeconds * id);
                            parsedData.IntervalDatas.ForEach(
                                (data) =>
                                {
                                    data.PcDateTime = parsedData.MeasurementData.PcDateTime;
                                    data.MeasurementDateTime = parsedData.MeasurementData.MeasurementDateTime.AddSeconds(bufferSeconds);
                                    data.ChildInstrumentDataId = parsedData.MeasurementData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = Guid.NewGuid();
                                    bufferSeconds = bufferSeconds + interval;
                                });
                        }

                        // Sets things so that the next save starts a fresh timing baseline.
                        isStartingReading = true;
                        // list refers to the same List instance as parsedData.IntervalDatas, so
                        // the measurement record is appended to that list itself and comes last.
                        List<MeasurementInstrumentData> list = parsedData.IntervalDatas;
                        list.Add(parsedData.MeasurementData);
                        localParseCompleted(this, new EasyDirectFrameworkCoreEventArguments.ParsingCompletedEventArgs(list));
                    }

                    var now1 = DateTime.Now;
                    // Seconds since the previous save, rounded to a whole number: a gap of 4.6 s
                    // gives 5. The value is used when back-dating the next batch of interval
                    // readings.
                    interval = (now1 - perviousDateTime).TotalSeconds;
                    interval = Math.Round(interval);
                    perviousDateTime = now1;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and swallowed, so Parse still returns normally.
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Clears the parsed data and returns to the "not started" state with an EmptyNode current;
        /// type defaults to Measurement. Being public, it also lets an outside caller discard a
        /// partly parsed record.
        /// </summary>
        public void Initialize()
        {
            parsedData.Initialize();
            measurementMode = MeasurementModes.Do;
            measurementType = MeasurementTypes.Measurement;
            nextNode = new EasyDirect.Framework.PH.Parsers.CommonNodes.EmptyNode();
            isProcessingStarted = false;
        }
    }
}
