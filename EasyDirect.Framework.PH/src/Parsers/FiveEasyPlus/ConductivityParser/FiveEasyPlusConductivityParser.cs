/*
 * Parses a conductivity printout one line at a time into calibration and measurement records. On
 * each call, DecideRootNode may switch to one of three node chains built in the constructor, and
 * then the current node consumes the line, writes into the shared ParsedData and returns the node
 * for the next line. When a line leads to an EndNode, SaveData stamps ids and times and raises
 * ParsingCompleted. State carries across calls in nextNode, measurementType and
 * isprocessingStarted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Enums;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    public class FiveEasyPlusConductivityParser : IParser
    {
        /*************************
        Response patterns to ignore:
        Printed Date/Time:25.08.2021 11:43:50
        Date: 22.02.2023   Time: 13:51:02
        Recall_0, 12.05.2020 10:34:14
        ************************/

        #region Private Variables/Properties

        const string StandardRegex = @"^(?<STANDARD>(?i:standard))\s+(?<VALUE>[0-9.]+)\s*(?<UNIT>[^\d]*)$";
        /// <summary>
        /// Used only to recognise an interval line: a reading that may be empty or dashes, optional
        /// unit text, a temperature with ø or ° and C or F, and then ATC or MTC.
        /// </summary>
        const string IntervalDataRegex = @"^(?<DATA>)\s*(?<PHVALUE>[-]*[0-9.]*)\s*(?<PHUNIT>[^\d]*)\s*(?<TEMPVALUE>[0-9.]+)\s*(?<TEMPUNIT>[ø°]\s?[cCfF])\s*(?<ATC_MTC>ATC|MTC)$";
        /// <summary>
        /// The header line that starts a measurement is itself also fed to the measurement tree's
        /// root node.
        /// </summary>
        const string MeasurementStart = "EP,Value,Unit,Temp";

        /// <summary>
        /// A single instance is shared by every tree: nodes write into it and the selector lambdas
        /// read it, so it must exist before Initialize runs.
        /// </summary>
        readonly ParsedData parsedData;
        /// <summary>
        /// Reset to Conductivity by Initialize and never changed here, so every saved record carries
        /// Conductivity.
        /// </summary>
        private MeasurementModes measurementMode = MeasurementModes.Conductivity;
        /// <summary>
        /// Selects the branch in SaveData; Initialize resets it to Measurement, which the start
        /// checks treat as not being in interval mode.
        /// </summary>
        private MeasurementTypes measurementType;
        private BaseNode measurementTreeRootNode;
        private BaseNode calibrationTreeRootNode;
        private BaseNode intervalDataTreeRootNode;
        /// <summary>
        /// Holds the current position in the active tree and is kept between Parse calls, so each
        /// line goes to the node the previous line chose.
        /// </summary>
        private BaseNode nextNode;
        /// <summary>
        /// Stays false until a start line arrives and becomes false again after an ignored line, so
        /// lines before the next start line are not processed.
        /// </summary>
        private bool isprocessingStarted;
        private readonly List<string> responsesToIgnore = new List<string> { "Printed Date/Time", "Date:", "Time:", "Recall_" };

        #endregion

        #region Events

        /// <summary>
        /// Raised by SaveData with the finished records; when nothing subscribes, no records are
        /// built.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion

        #region Overrides/Implementations

        public FiveEasyPlusConductivityParser()
        {
            parsedData = new ParsedData();
            Initialize();
            BuildMeasurementDecisionTree();
            BuildCalibrationDecisionTree();
            BuildIntervalDataDecisionTree();
        }

        /// <summary>
        /// Always returns an empty string, so results leave only through ParsingCompleted. A start
        /// line first switches the tree, and then the current node consumes that same line.
        /// </summary>
        public object Parse(string stringResponse)
        {
            ContractChecks.Requires<EasyDirectFatalException>(stringResponse is not null, $"{nameof(stringResponse)} is null");
            DecideRootNode(stringResponse);
            if (isprocessingStarted && (nextNode is not null))
            {
                nextNode = nextNode.ProcessAndReturnNextNode(stringResponse, parsedData);
            }
            // An EmptyNode, which the nodes here return for a line they do not match, ends the
            // call without saving.
            if (nextNode is EmptyNode)
            {
                return string.Empty;
            }
            // The isprocessingStarted check stops an ignored line from saving a second time while
            // nextNode still holds the EndNode.
            if (nextNode is EndNode && isprocessingStarted)
            {
                SaveData();
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks are made in priority order: ignored prefixes, the measurement header, an interval
        /// line, then a standard or Enter Cell Constant. Any other line leaves nextNode and
        /// isprocessingStarted as they are, so it continues the current tree.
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
                // Skipping Initialize after interval lines keeps parsedData as those lines left
                // it, so this measurement is saved together with what they collected.
                if (measurementType is not MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                }
                nextNode = measurementTreeRootNode;
                // This is set only after the check above, so that check sees the previous line's
                // type.
                measurementType = MeasurementTypes.Measurement;
                isprocessingStarted = true;
                return;
            }
            // The first interval line after any other mode clears earlier state; later interval
            // lines keep appending while the type stays IntervalMeasurement.
            if (RegexParser.CheckForMatch(stringResponse, IntervalDataRegex))
            {
                if (measurementType is not MeasurementTypes.IntervalMeasurement)
                {
                    Initialize();
                    measurementType = MeasurementTypes.IntervalMeasurement;
                }
                nextNode = intervalDataTreeRootNode;
                isprocessingStarted = true;
                return;
            }
            // Every matching line calls Initialize, so data gathered earlier in a calibration or
            // measurement is discarded.
            if (RegexParser.CheckForMatch(stringResponse, StandardRegex) ||
                stringResponse.Equals("Enter Cell Constant", StringComparison.Ordinal))
            {
                Initialize();
                nextNode = calibrationTreeRootNode;
                measurementType = MeasurementTypes.Calibration;
                isprocessingStarted = true;
            }
        }

        #endregion

        #region Methods

        #region Decision Trees

        /// <summary>
        /// The selectors are lambdas that run when a node asks for its successor, so they read
        /// ResultUnit as it stands at that moment, not at build time.
        /// </summary>
        private void BuildMeasurementDecisionTree()
        {
            var measurementNode = new MeasurementNode();
            var resultNode = new PHResultNode();
            var referenceTemperatureNode = new ConductivityReferenceTemperatureNode();
            var tdsFactorNode = new ConductivityTdsFactorNode();
            BaseNode endNode = new EndNode();
            measurementNode.SetNextNode(() => resultNode);
            resultNode.SetNextNode(() =>
            {
                // An empty unit, psu, or any unit containing Ω ends the record at once; for
                // example, mS/cm goes on to the reference temperature node.
                if (string.IsNullOrEmpty(parsedData.MeasurementData.ResultUnit) ||
                  parsedData.MeasurementData.ResultUnit == "psu" ||
                  parsedData.MeasurementData.ResultUnit.Contains("Ω"))
                {
                    return endNode;
                }
                else
                {
                    return referenceTemperatureNode;
                }
            });
            referenceTemperatureNode.SetNextNode(() =>
            {
                // Only mg/L and g/L continue to the TDS factor node; any other unit, such as
                // µS/cm, ends here.
                if (parsedData.MeasurementData.ResultUnit == "mg/L" || parsedData.MeasurementData.ResultUnit == "g/L")
                {
                    return tdsFactorNode;
                }
                return endNode;
            });
            tdsFactorNode.SetNextNode(() => endNode);
            measurementTreeRootNode = measurementNode;
        }

        private void BuildCalibrationDecisionTree()
        {
            var calibrationStandardNode = new CalibrationStandardNode();
            BaseNode calibrationTemperatureNode = new CalibrationTemperatureNode();
            var calibrationCellConstantNode = new CalibrationCellConstantNode();
            // A second instance is needed because each node holds a single successor: this one
            // ends the tree, while the other leads to temperature capture.
            var enterCellConstantNode = new CalibrationCellConstantNode();
            var temperatureCaptureNode = new TemperatureCaptureNode();
            var endNode = new EndNode();
            calibrationStandardNode.SetNextNode(() =>
            {
                // CalibrationUnit is empty unless the standard node set it; Initialize never leaves it null.
                if (parsedData.CalibrationUnit.Equals("Enter Cell Constant", StringComparison.Ordinal))
                {
                    return enterCellConstantNode;
                }
                else
                {
                    return calibrationTemperatureNode;
                }
            });
            calibrationTemperatureNode.SetNextNode(() => calibrationCellConstantNode);
            calibrationCellConstantNode.SetNextNode(() => temperatureCaptureNode);
            temperatureCaptureNode.SetNextNode(() => endNode);
            enterCellConstantNode.SetNextNode(() => endNode);
            calibrationTreeRootNode = calibrationStandardNode;
        }

        /// <summary>
        /// The tree is one node followed by the end, so every interval line reaches an EndNode and
        /// triggers SaveData.
        /// </summary>
        private void BuildIntervalDataDecisionTree()
        {
            var intervalDataNode = new IntervalDataNode();
            var endNode = new EndNode();
            intervalDataNode.SetNextNode(() => endNode);
            intervalDataTreeRootNode = intervalDataNode;
        }

        #endregion

        private void SaveData()
        {
            try
            {
                var handler = ParsingCompleted;
                if (handler is not null)
                {
                    parsedData.CalibrationData.MeasurementMode = parsedData.MeasurementData.MeasurementMode = measurementMode;
                    parsedData.CalibrationData.MeasurementType = parsedData.MeasurementData.MeasurementType = measurementType;
                    // Only Calibration and Measurement have a branch, so for IntervalMeasurement
                    // nothing is raised.
                    switch (measurementType)
                    {
                        case MeasurementTypes.Calibration:
                            parsedData.CalibrationData.MeasurementDateTime = DateTime.Now;
                            parsedData.CalibrationData.PcDateTime = DateTime.Now;
                            parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();
                            var savedData = new List<CalibrationInstrumentData>();
                            // Per-buffer values are joined with a semicolon and blanks are
                            // skipped, while each unit comes from the last entry only; for
                            // example, values 12.88, blank and 1413 give 12.88; 1413.
                            if (parsedData.BufferValueSets is not null && parsedData.BufferValueSets.Any())
                            {
                                parsedData.CalibrationData.BufferStandardValue = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                                parsedData.CalibrationData.BufferStandardUnit = parsedData.BufferValueSets.Last().BufferStandardUnit;
                                parsedData.CalibrationData.Slope = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                                parsedData.CalibrationData.SlopeUnit = parsedData.BufferValueSets.Last().SlopeUnit;
                                parsedData.CalibrationData.SlopePercentage = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                                parsedData.CalibrationData.SlopePercentageUnit = parsedData.BufferValueSets.Last().SlopePercentageUnit;
                                parsedData.CalibrationData.Offset = string.Join("; ", parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                                parsedData.CalibrationData.OffsetUnit = parsedData.BufferValueSets.Last().OffsetUnit;
                                // Each buffer entry gets the calibration time plus a growing step
                                // of 10/3 ms, so three entries fall about 3.33, 6.67 and 10 ms
                                // after it and keep their order.
                                double bufferMilliSeconds = 10d / 3;
                                parsedData.BufferValueSets.ForEach(data =>
                                {
                                    data.PcDateTime = parsedData.CalibrationData.PcDateTime;
                                    data.MeasurementDateTime = parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                    data.ChildInstrumentDataId = parsedData.CalibrationData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = Guid.NewGuid();
                                    bufferMilliSeconds += 10d / 3;
                                });
                                savedData.AddRange(parsedData.BufferValueSets);
                            }
                            // The calibration summary record goes last, after any buffer entries,
                            // and is sent even when there are none.
                            savedData.Add(parsedData.CalibrationData);
                            handler(this, new ParsingCompletedEventArgs(savedData));
                            break;
                        case MeasurementTypes.Measurement:
                            parsedData.MeasurementData.MeasurementDateTime = DateTime.Now;
                            parsedData.MeasurementData.PcDateTime = DateTime.Now;
                            parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();
                            // Interval records share the measurement's PC time and link to its id,
                            // but their own MeasurementDateTime is not changed here.
                            if (parsedData.IntervalDatas.Any())
                            {
                                parsedData.IntervalDatas.ForEach(data =>
                                {
                                    data.PcDateTime = parsedData.MeasurementData.PcDateTime;
                                    data.ChildInstrumentDataId = parsedData.MeasurementData.InstrumentDataId;
                                    data.MeasurementMode = measurementMode;
                                    data.MeasurementType = measurementType;
                                    data.InstrumentDataId = Guid.NewGuid();
                                });
                            }
                            var finalResult = parsedData.IntervalDatas;
                            // The measurement record is appended after all interval records, so it
                            // is the last item in the event.
                            finalResult.Add(parsedData.MeasurementData);
                            handler(this, new ParsingCompletedEventArgs(finalResult));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building records or raising the event, including one thrown
                // by a subscriber, is logged and not rethrown, so Parse still returns normally.
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Clears the collected data and parser state, so the next line is processed only if it
        /// starts a tree. It is called at construction and whenever a measurement, the first
        /// interval line or a calibration begins.
        /// </summary>
        public void Initialize()
        {
            parsedData.Initialize();
            measurementMode = MeasurementModes.Conductivity;
            measurementType = MeasurementTypes.Measurement;
            // Using EmptyNode rather than null makes Parse return early through its EmptyNode
            // check until a start line replaces it.
            nextNode = new EmptyNode();
            isprocessingStarted = false;
        }

        #endregion
    }
}
