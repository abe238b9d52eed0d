/*
 * Turns the line-by-line printout of a conductivity meter into instrument data records, which are
 * delivered only through the ParsingCompleted event; Parse itself always returns an empty string.
 * DecideRootNode first looks at each line and can restart the walk at one of three node chains:
 * the measurement chain on a "GLP" line, the calibration chain on a date line, or the one-step
 * interval chain on an interval reading line. The current node consumes the line, fills the shared
 * ParsedData and returns its successor. Reaching an EndNode calls SaveData, which stamps ids and
 * times and raises the event. Entries in ParsedData.IntervalDatas are sent along with the next
 * measurement record and are back-dated by the measured gap between saves.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    public class SevenCompactConductivityParserv2 : IParser
    {
        /// <summary>
        /// Accepts three whole-line date shapes: a word of three or more letters then two and four
        /// digits, two digits then a word then four digits (both hyphen-separated), or two, two and
        /// four digits separated by slashes.
        /// </summary>
        private const string DateRegex =  @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        /// <summary>
        /// A value (exponent, decimal, integer or a run of dashes) is followed by a unit of at
        /// least two letters or symbols, an optional comma, a temperature, its unit and ATC or MTC;
        /// for example "12.5 µS/cm 25.0 °C ATC" matches, with the spaces around the unit absorbed
        /// into the unit capture.
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        /// <summary>
        /// A single instance shared by every node of all three chains; Initialize resets it rather
        /// than replacing it.
        /// </summary>
        private readonly ParsedData parsedData;
        /// <summary>
        /// Set only to Conductivity in this class, and copied onto every saved record.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Conductivity;
        private MeasurementTypes measurementType;

        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        /// <summary>
        /// The node that consumes the next line; DecideRootNode may replace it before each line is
        /// processed.
        /// </summary>
        private BaseNode nextNode;

        /// <summary>
        /// False until a root line is seen after Initialize; Parse ignores lines while it is false.
        /// </summary>
        private bool processingStarted;
        /// <summary>
        /// True when the next save must restart the clock that measures the gap between saves.
        /// </summary>
        private bool isStartingReading = true;
        private DateTime perviousDateTime;
        /// <summary>
        /// Rounded seconds between the two most recent saves; this is the spacing used to back-date
        /// interval entries.
        /// </summary>
        private double interval;
        public SevenCompactConductivityParserv2()
        {
            // parsedData has to exist before Initialize runs, because Initialize calls
            // parsedData.Initialize.
            parsedData = new ParsedData();
            Initialize();
            BuildMeasurementDecisionTree();
            BuildCalibrationDecisionTree();
            BuildIntervalDataDecisionTree();
        }

        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// Route the response through the appropriate decision branch
        /// </summary>
        public object Parse(string stringResponse)
        {
            EasyDirect.Common.SanityChecks.ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(stringResponse != null, "stringResponse is null");
            // The root is chosen before processing, so a root line such as "GLP" is consumed by
            // the root node it selected.
            DecideRootNode(stringResponse);

            if (processingStarted && nextNode != null)
            {
                nextNode = nextNode.ProcessAndReturnNextNode(stringResponse, parsedData);

                // The line did not fit the expected node; later lines go to this EmptyNode until
                // DecideRootNode picks a new root.
                if (nextNode is EmptyNode)
                {
                    return string.Empty;
                }

                if (nextNode is EndNode && processingStarted)
                {
                    SaveData();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The chain runs in a straight line except after the temperature node, where the decider
        /// lambda picks a branch from what the decider node stored.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var glpNode = new GlpNode();
            var dateNode = new DateNode();
            var timeNode = new TimeNode();
            var sampleIdNode = new SampleIdNode();
            var resultNode = new ResultNode();
            var resistivityNode = new ResistivityNode();
            var temperatureNode = new TemperatureNode();
            var conductivityMeasurementDeciderNode = new ConductivityMeasurementDeciderNode();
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
            var emptyLineNode = new EmptyLineNode();
            var statusNode = new StatusNode();
            var calibrationRemainderNode = new CalibrationRemainderNode();

            var endNode = new EndNode();

            glpNode.SetNextNode(() => dateNode);
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sampleIdNode);
            sampleIdNode.SetNextNode(() => resultNode);
            resultNode.SetNextNode(() => resistivityNode);
            resistivityNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => conductivityMeasurementDeciderNode);
            // The lambda reads parsedData when it is invoked, so it sees the field that the
            // decider node has just written; the checks run in the same order the decider tries
            // its patterns.
            conductivityMeasurementDeciderNode.SetNextNode(() =>
            {
                if (!string.IsNullOrEmpty(parsedData.MeasurementData.TdsFactor))
                {
                    // On a TDS line the reference temperature is still to come, so it gets its own
                    // node.
                    return referenceTemperatureNode;
                }

                if (!string.IsNullOrEmpty(parsedData.MeasurementData.Icumsa))
                {
                    return conductivityUsedWaterNode;
                }

                // The decider has already consumed the reference temperature line, so
                // referenceTemperatureNode is skipped.
                if (!string.IsNullOrEmpty(parsedData.MeasurementData.ReferenceTemperature))
                {
                    return temperatureCorrectionNode;
                }

                // The decider has already consumed the endpoint line, so the temperature
                // correction and endpoint nodes are skipped.
                if (!string.IsNullOrEmpty(parsedData.MeasurementData.EndpointFormat))
                {
                    return sensorIdNode;
                }

                // None of the four fields is set, so the record ends here without being saved.
                return new EmptyNode();
            });

            referenceTemperatureNode.SetNextNode(() => temperatureCorrectionNode);
            conductivityUsedWaterNode.SetNextNode(() => endPointNode);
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
            measurementTreeRootNode = glpNode;
        }

        /// <summary>
        /// The calibration chain starts at the date line that triggered it.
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
            dateNode.SetNextNode(() => timeNode);
            timeNode.SetNextNode(() => sensorIdNode);
            sensorIdNode.SetNextNode(() => sensorSerialNumberNode);
            sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);
            instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);
            instrumentSerialNumberNode.SetNextNode(() => standardNode);
            standardNode.SetNextNode(() => conductivityConstantNode);
            // With the exact unit text "Enter Cell Constant" there are no endpoint or temperature
            // lines, so the chain goes straight to the user id; any other unit goes through the
            // endpoint and temperature nodes.
            conductivityConstantNode.SetNextNode(() => parsedData.CalibrationUnit.Equals("Enter Cell Constant", StringComparison.Ordinal) ? userIdNode : (BaseNode)endPointNode);
            endPointNode.SetNextNode(() => temperatureNode);
            temperatureNode.SetNextNode(() => userIdNode);
            userIdNode.SetNextNode(() => endNode);
            calibrationTreeRootNode = dateNode;
        }

        /// <summary>
        /// The chain has one step, so every interval line reaches EndNode at once and triggers
        /// SaveData.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var intervalData = new IntervalDataNode();
            var endNode = new EndNode();
            intervalData.SetNextNode(() => endNode);
            intervalDataTreeRootNode = intervalData;
        }

        private void DecideRootNode(string stringResponse)
        {
            if (stringResponse.Equals("GLP", StringComparison.Ordinal))
            {
                // A GLP line after interval readings skips Initialize, so parsedData.Initialize is
                // not run and the record is built on top of what the interval lines left.
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                }

                nextNode = measurementTreeRootNode;
                measurementType = MeasurementTypes.Measurement;
                processingStarted = true;
            }
            else if (!(nextNode is DateNode) && RegexParser.CheckForMatch(stringResponse, DateRegex))
            {
                Initialize();
                nextNode = calibrationTreeRootNode;
                measurementType = MeasurementTypes.Calibration;
                processingStarted = true;
            }

            // This is a separate check, not an else branch, so an interval line takes over the
            // walk from whatever chain was active.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {

                // Only the first interval line of a run resets state; later lines keep the same
                // measurement type and so do not reinitialize.
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                    measurementType = MeasurementTypes.IntervalMeasurement;
                }
                nextNode = intervalDataTreeRootNode;
                processingStarted = true;
            }
        }

        /// <summary>
        /// Does nothing unless the event has a subscriber; an interval save matches neither branch,
        /// so it raises no event and only updates the timing at the end.
        /// </summary>
        private void SaveData()
        {
            try
            {
                var handler = ParsingCompleted;
                if (handler != null)
                {
                    // The first save after a restart uses the current time as its reference, so
                    // the interval computed below is about zero.
                    if (isStartingReading)
                    {
                        perviousDateTime = DateTime.Now;
                        isStartingReading = false;
                    }
                    parsedData.CalibrationData.MeasurementMode = parsedData.MeasurementData.MeasurementMode = measurementMode;
                    parsedData.CalibrationData.MeasurementType = parsedData.MeasurementData.MeasurementType = measurementType;

                    if (measurementType == MeasurementTypes.Calibration)
                    {
                        parsedData.CalibrationData.PcDateTime = DateTime.Now;
                        parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                        var filteredInstrumentDatas = new List<CalibrationInstrumentData>();
                        if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Any())
                        {
                            // Blank values are dropped before joining: slopes "98.5", "" and
                            // "99.1" become "98.5; 99.1", while each unit is taken from the last
                            // set only.
                            parsedData.CalibrationData.BufferStandardValue = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                            parsedData.CalibrationData.BufferStandardUnit = parsedData.BufferValueSets.Last().BufferStandardUnit;
                            parsedData.CalibrationData.Slope = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            parsedData.CalibrationData.SlopeUnit = parsedData.BufferValueSets.Last().SlopeUnit;
                            parsedData.CalibrationData.SlopePercentage = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                            parsedData.CalibrationData.SlopePercentageUnit = parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            parsedData.CalibrationData.Offset = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            parsedData.CalibrationData.OffsetUnit = parsedData.BufferValueSets.Last().OffsetUnit;
                            // 1 / 0.3 is about 3.33 ms, so the sets get the calibration time plus
                            // about 3.33, 6.67 and 10 ms, giving each one a distinct, increasing
                            // timestamp.
                            var bufferMilliSeconds = 1 / 0.3;
                            parsedData.BufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = parsedData.CalibrationData.PcDateTime;
                                data.MeasurementDateTime = parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                data.ChildInstrumentDataId = parsedData.CalibrationData.InstrumentDataId;
                                data.MeasurementMode = measurementMode;
                                data.MeasurementType = measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferMilliSeconds += 1 / 0.3;
                            });
                            filteredInstrumentDatas.AddRange(parsedData.BufferValueSets);
                        }
                        // The calibration record itself goes last, after its buffer sets, which
                        // point to it through ChildInstrumentDataId.
                        filteredInstrumentDatas.Add(parsedData.CalibrationData);
                        handler(this, new ParsingCompletedEventArgs(filteredInstrumentDatas));
                    }
                    else if (measurementType == MeasurementTypes.Measurement)
                    {
                        // Measurement type.
                        parsedData.MeasurementData.PcDateTime = DateTime.Now;
                        parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                        if (parsedData.IntervalDatas.Any())
                        {
                            // Interval entries are back-dated from the measurement time: with 3
                            // entries and an interval of 5 they get offsets of -15, -10 and -5
                            // seconds, and the measurement record itself stays at offset 0.
                            var bufferSeconds = interval;
                            var id = parsedData.IntervalDatas.Count;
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
                        
                        // The next save restarts the clock, so the gap after a finished
                        // measurement record does not feed into the next interval run.
                        isStartingReading = true;
                        // The measurement record is appended to the interval entries and the whole
                        // list is sent in one event.
                        parsedData.IntervalDatas.Add(parsedData.MeasurementData);
                        handler(this, new ParsingCompletedEventArgs(parsedData.IntervalDatas));
                    }

                    // This runs after every save, including interval saves; with saves 5.4 s apart
                    // the interval becomes 5.
                    var now = DateTime.Now;
                    interval = (now - perviousDateTime).TotalSeconds;
                    interval = Math.Round(interval);
                    perviousDateTime = now;
                }
            }
            catch (Exception exception)
            {
                // Exceptions thrown by event handlers are also caught here, so they are logged and
                // not passed back to Parse's caller.
                Logger.LogError(exception);
            }
        }


        /// <summary>
        /// Resets the shared data and the walk so that no line is processed until the next root
        /// line arrives.
        /// </summary>
        public void Initialize()
        {
            parsedData.Initialize();
            measurementMode = MeasurementModes.Conductivity;
            measurementType = MeasurementTypes.Measurement;
            // An EmptyNode instead of null gives nextNode a value even before any root line is
            // seen.
            nextNode = new EmptyNode();
            processingStarted = false;
        }
    }
}
