/*
 * Turns a stream of instrument lines, fed one per Parse call, into pH measurement, interval or
 * calibration records. DecideRootNode first picks or keeps a decision tree from the line's
 * content. The current node then consumes that line, writes into the shared ParsedData and returns
 * the following node. When a tree reaches an EndNode while processing is active, SaveData stamps
 * times and ids and raises ParsingCompleted, and processing stops until a new start line arrives.
 * parsedData, nextNode, measurementType and isprocessingStarted persist between calls, so lines
 * must arrive in the instrument's order.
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

namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    public class FiveEasyPlusPhParser : IParser
    {
        /// <summary>
        /// Every decision tree writes into this one instance; Initialize clears it between runs.
        /// </summary>
        private readonly ParsedData parsedData;
        /// <summary>
        /// A line starting with any of these prefixes, compared ordinally, stops processing without
        /// touching the collected data.
        /// </summary>
        private readonly List<string> responsesToIgnore = new List<string> { "Printed Date/Time", "Date:", "Time:", "Recall_" };

        #region Regex Constants

        /// <summary>
        /// Used only to detect that a calibration is starting: a word like "Buffer 1", a number and
        /// a non-digit unit. PhCalibrationBufferSlopeDeciderNode parses the line again itself.
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER1>(?i:Buffer\\s*(?<ID>\\d)))\\s*(?<VALUE>[0-9.]+)\\s*(?<UNIT>[^\\d]*)$";
        private const string SlopeRegex = "^(?<SLOPE>(?i:Slope))\\s+(?<VALUE>[0-9]+)\\s*(?<UNIT>[^\\d]*)$";
        /// <summary>
        /// An interval line ends with a temperature whose unit is ø or ° plus C or F, followed by
        /// ATC or MTC. The pH part may be empty.
        /// </summary>
        private const string IntervalDataRegex = "^(?<DATA>)\\s*(?<PHVALUE>[-]*[0-9.]*)\\s*(?<PHUNIT>[^\\d]*)\\s*(?<TEMPVALUE>[0-9.]+)\\s*(?<TEMPUNIT>[ø°]\\s?[cCfF])\\s*(?<ATC_MTC>ATC|MTC)$";
        /// <summary>
        /// Same literal that MeasurementNode compares against.
        /// </summary>
        private const string MeasurementStart = "EP,Value,Unit,Temp";
        #endregion

        #region Private members
        /// <summary>
        /// Chooses the SaveData branch and decides whether Initialize is skipped on a header line.
        /// </summary>
        private MeasurementTypes measurementType;
        private MeasurementModes measurementMode = MeasurementModes.Ph;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        private BaseNode nextNode;
        /// <summary>
        /// Set when a tree is chosen; gates both advancing nodes in Parse and saving at an EndNode.
        /// </summary>
        private bool isprocessingStarted = false;
        #endregion

        /// <summary>
        /// Initialize runs before the trees are built; the selectors in the trees capture this
        /// instance and read parsedData when they are invoked.
        /// </summary>
        public FiveEasyPlusPhParser()
        {
            parsedData = new ParsedData();
            Initialize();
            BuildMeasurementDecisionTree();
            BuildCalibrationDecisionTree();
            BuildIntervalDataDecisionTree();
        }

        #region IParser implementation
        public event System.EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// Always returns string.Empty; results are delivered only through ParsingCompleted.
        /// </summary>
        public object Parse(string stringResponse)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(stringResponse != null, "stringResponse is null");
            // The root is chosen before advancing, so the start line itself is consumed by the
            // root node. For example, the header line sets measurementTreeRootNode, and
            // MeasurementNode then accepts that same line and returns PHResultNode.
            DecideRootNode(stringResponse);
            if (isprocessingStarted && nextNode != null)
            {
                nextNode = nextNode.ProcessAndReturnNextNode(stringResponse, parsedData);
            }
            // A node that rejected the line returns EmptyNode, and no save is attempted; nextNode
            // stays that way until a later line picks a root.
            if (nextNode is EmptyNode)
            {
                return string.Empty;
            }
            if (nextNode is EndNode && isprocessingStarted)
            {
                SaveData();
                // Clearing the flag stops later lines advancing past the EndNode or saving twice.
                isprocessingStarted = false;
            }

            return string.Empty;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Checks run in priority order: ignored prefixes, measurement header, interval data, then
        /// buffer or slope. A line matching none leaves the state unchanged, so it is passed to the
        /// current tree.
        /// </summary>
        private void DecideRootNode(string stringResponse)
        {
            if (responsesToIgnore.Any(response => stringResponse.StartsWith(response, StringComparison.Ordinal)))
            {
                isprocessingStarted = false;
                return;
            }

            if (stringResponse.StartsWith(MeasurementStart, StringComparison.Ordinal))
            {
                // Interval lines that arrived before the header are kept. Their type is
                // IntervalMeasurement, so no reset happens here, and SaveData later attaches them
                // as children of this measurement.
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                }
                nextNode = measurementTreeRootNode;
                measurementType = MeasurementTypes.Measurement;
                isprocessingStarted = true;
                return;
            }

            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                if (measurementType != MeasurementTypes.IntervalMeasurement)
                {
                    // Only the first interval line of a run resets the data; later ones
                    // accumulate. Initialize sets the type to Measurement, so the type is
                    // overwritten afterwards.
                    Initialize();
                    measurementType = MeasurementTypes.IntervalMeasurement;
                }
                nextNode = intervalDataTreeRootNode;
                isprocessingStarted = true;
                return;
            }

            // Buffer or slope lines start a calibration only when nothing is in progress; during a
            // calibration they fall through to the tree. The mode starts as "Linear", and the
            // decider node switches it to "Segmented" on numbered slope lines.
            if (!isprocessingStarted && (RegexParser.CheckForMatch(stringResponse, BufferRegex) || RegexParser.CheckForMatch(stringResponse, SlopeRegex)))
            {
                Initialize();
                nextNode = calibrationTreeRootNode;
                measurementType = MeasurementTypes.Calibration;
                parsedData.CalibrationData.CalibrationMode = "Linear";
                isprocessingStarted = true;
            }
        }

        /// <summary>
        /// Header, then PHResultNode, then EndNode.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            MeasurementNode measurementModeValueNode = new MeasurementNode();
            PHResultNode resultNode = new PHResultNode();
            measurementModeValueNode.SetNextNode(() => resultNode);
            resultNode.SetNextNode(() => new EndNode());
            measurementTreeRootNode = measurementModeValueNode;
        }

        /// <summary>
        /// The nodes form a loop: the buffer decider moves to the result decider, temperature or
        /// offset node and returns to the decider. It exits to endNode only once an ATC/MTC line
        /// has set TemperatureCaptureMode. The selectors are re-evaluated at each transition
        /// against the current parsedData.
        /// </summary>
        private void BuildCalibrationDecisionTree()
        {
            PhCalibrationBufferSlopeDeciderNode calibrationBufferDeciderNode = new PhCalibrationBufferSlopeDeciderNode();
            PhCalibrationResultSlopeDeciderNode calibrationResultDeciderNode = new PhCalibrationResultSlopeDeciderNode();
            CalibrationTemperatureNode temperatureNode = new CalibrationTemperatureNode();
            BaseNode offsetCalibrationNode = new OffsetCalibrationNode();
            BaseNode endNode = new EndNode();


            calibrationBufferDeciderNode.SetNextNode(() =>
            {
                if(!string.IsNullOrEmpty(parsedData.CalibrationData.TemperatureCaptureMode))
                {
                    return endNode;
                }
                else if(parsedData.BufferValueSets != null && string.IsNullOrEmpty(parsedData.BufferValueSets.Last().Slope))
                {
                    return calibrationResultDeciderNode;
                }
                else
                {
                    return offsetCalibrationNode;
                }
            });

            calibrationResultDeciderNode.SetNextNode(() =>
            {
                // A filled CellConstanstResultmV on the last buffer, or no buffer list at all,
                // leads to the temperature node; otherwise the offset node.
                if(parsedData.BufferValueSets == null || !string.IsNullOrEmpty(parsedData.BufferValueSets.Last().CellConstanstResultmV))
                {
                    return temperatureNode;
                }
                else
                {
                    return offsetCalibrationNode;
                }
            });

            // Both branches return to the buffer decider so the next buffer or slope line can be
            // read.
            temperatureNode.SetNextNode(() => calibrationBufferDeciderNode);
            offsetCalibrationNode.SetNextNode(() => calibrationBufferDeciderNode);
            calibrationTreeRootNode = calibrationBufferDeciderNode;
        }

        /// <summary>
        /// One interval line, then EndNode.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            IntervalDataNode mainNode = new IntervalDataNode();
            EndNode endNode = new EndNode();
            mainNode.SetNextNode(() => endNode);
            intervalDataTreeRootNode = mainNode;
        }

        /// <summary>
        /// Does nothing without a subscriber. Exceptions, including any thrown by the handler, are
        /// logged and not rethrown, so Parse still returns normally.
        /// </summary>
        private void SaveData()
        {
            try
            {
                var handler = ParsingCompleted;
                if (handler != null)
                {
                    parsedData.CalibrationData.MeasurementMode = 
                    parsedData.MeasurementData.MeasurementMode = measurementMode;
                    parsedData.CalibrationData.MeasurementType = 
                    parsedData.MeasurementData.MeasurementType = measurementType;

    
                    
                    // A calibration is saved as the child buffer records followed by the parent
                    // CalibrationData.
                    if (measurementType == MeasurementTypes.Calibration)
                    {                        
                        parsedData.CalibrationData.MeasurementDateTime = System.DateTime.Now;
                        parsedData.CalibrationData.PcDateTime = System.DateTime.Now;
                        parsedData.CalibrationData.InstrumentDataId = System.Guid.NewGuid();
                        var dataToBeSaved = new List<CalibrationInstrumentData>();
                        if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Any())
                        {
                            // Non-blank values are joined with "; ", so buffers "4.01" and "7.00"
                            // give "4.01; 7.00". The unit fields come from the last buffer only.
                            parsedData.CalibrationData.BufferStandardValue = string.Join("; ", parsedData.BufferValueSets.Where(data=>!string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                            parsedData.CalibrationData.BufferStandardUnit = parsedData.BufferValueSets.Last().BufferStandardUnit;
                            parsedData.CalibrationData.Slope = string.Join("; ", parsedData.BufferValueSets.Where(data=>!string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            parsedData.CalibrationData.SlopeUnit = parsedData.BufferValueSets.Last().SlopeUnit;
                            parsedData.CalibrationData.SlopePercentage = string.Join("; ", parsedData.BufferValueSets.Where(data=>!string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                            parsedData.CalibrationData.SlopePercentageUnit = parsedData.BufferValueSets.Last().SlopePercentageUnit;
                            parsedData.CalibrationData.Offset = string.Join("; ", parsedData.BufferValueSets.Where(data=>!string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            parsedData.CalibrationData.OffsetUnit = parsedData.BufferValueSets.Last().OffsetUnit;
                            // Each buffer gets the parent time plus k × 1/0.3 ms for its position
                            // k counted from 1. The first buffer is about 3.33 ms after the
                            // parent, the third 10 ms after.
                            double bufferMilliSeconds = 1.000 / 0.300;
                            parsedData.BufferValueSets.ForEach(data =>
                                {
                                    data.PcDateTime = parsedData.CalibrationData.PcDateTime;
                                    data.MeasurementDateTime = parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                    // ChildInstrumentDataId links each buffer to the parent's
                                    // InstrumentDataId.
                                    data.ChildInstrumentDataId = parsedData.CalibrationData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = System.Guid.NewGuid();
                                    bufferMilliSeconds=bufferMilliSeconds+(1.000 / 0.300);
                                });
                            dataToBeSaved.AddRange(parsedData.BufferValueSets);
                        }
                        dataToBeSaved.Add(parsedData.CalibrationData);
                        handler(this, new ParsingCompletedEventArgs(dataToBeSaved));
                    }
                    else if (measurementType == MeasurementTypes.Measurement)
                    {
                        parsedData.MeasurementData.MeasurementDateTime = System.DateTime.Now;
                        parsedData.MeasurementData.PcDateTime = System.DateTime.Now;
                        parsedData.MeasurementData.InstrumentDataId = System.Guid.NewGuid();
                        
                        // Interval records get the measurement's PC time and a link to its id;
                        // their own MeasurementDateTime is left as parsed.
                        if (parsedData.IntervalDatas.Any())
                        {
                            parsedData.IntervalDatas.ForEach(data =>
                                {
                                    data.PcDateTime = parsedData.MeasurementData.PcDateTime;
                                    data.ChildInstrumentDataId = parsedData.MeasurementData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = System.Guid.NewGuid();
                                });
                        }
                        // This is the same list object as parsedData.IntervalDatas, so the
                        // measurement record is appended to the parsed list itself; it is cleared
                        // on the next Initialize.
                        var dataToBeSaved = parsedData.IntervalDatas;
                        dataToBeSaved.Add(parsedData.MeasurementData);
                        handler(this, new ParsingCompletedEventArgs(dataToBeSaved));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// Public, so a caller can also use it to abandon a run in progress. It resets the data,
        /// mode, type, node and flag together.
        /// </summary>
        public void Initialize()
        {
            parsedData.Initialize();
            measurementMode = MeasurementModes.Ph;            
            measurementType = MeasurementTypes.Measurement;
            nextNode = new EmptyNode();
            isprocessingStarted = false;
        }

        #endregion
    }
}
