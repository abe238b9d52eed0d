/*
 * Turns a stream of text lines from a pH meter report into measurement and calibration records,
 * one line per Parse call. DecideRootNode looks for a start marker on each line (the exact token
 * GLP, a date line or an interval reading line) and points nextNode at the root of the matching
 * decision tree. The current node then consumes the line, fills the shared ParsedData and picks
 * the node for the following line. Reaching an EndNode triggers SaveData, which stamps times and
 * ids and raises ParsingCompleted. Interval readings are kept when a GLP report follows them and
 * are saved together with it.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser
{
	/// <summary>
	/// Handles one report at a time. The trees are built once and reused, and all state between
	/// calls lives in the fields below.
	/// </summary>
	public class Pro2GoPhParser : IParser
	{
		/// <summary>
		/// A line matching this pattern starts a calibration report. It accepts three forms: a word
		/// of three or more characters, two digits and four digits joined by dashes; two digits, a
		/// word and four digits joined by dashes; or two, two and four digits joined by slashes.
		/// </summary>
		private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";
		/// <summary>
		/// Matches one interval reading: a number (decimal, exponent form or a run of dashes), a
		/// unit of at least two characters, a temperature with a degree unit, then ATC or MTC. For
		/// example, 7.00pH 25.0°C ATC gives VAL 7.00, TEMP 25.0 and ATC_MTC ATC.
		/// </summary>
		private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

		/// <summary>
		/// Shared with the tree lambdas and the nodes. Initialize resets it in place rather than
		/// replacing it, so the closures built in the constructor always read the current report.
		/// </summary>
		private readonly ParsedData parsedData;

		/// <summary>
		/// The calibration tree switches this to PhIon when an ion type was read, and SaveData
		/// copies it onto every saved record.
		/// </summary>
		private EasyDirect.Common.Enums.MeasurementModes measurementMode = MeasurementModes.Ph;
		private EasyDirect.Common.Enums.MeasurementTypes measurementType;

		private BaseNode measurementTreeRootNode;
		private BaseNode calibrationTreeRootNode;
		private BaseNode intervalDataTreeRootNode;
		/// <summary>
		/// Node that will consume the next line: EmptyNode while idle, and EndNode once a report is
		/// complete.
		/// </summary>
		private BaseNode nextNode;

		/// <summary>
		/// True when the next save begins a new timing series. It is cleared on the first save and
		/// set again after each GLP measurement is saved.
		/// </summary>
		private bool isStartingReading = true;
		private bool isProcessingStarted;
		/// <summary>
		/// Wall-clock time of the previous save, used to measure the gap between successive saves.
		/// </summary>
		private DateTime perviousDateTime;
		/// <summary>
		/// Rounded seconds between the last two saves. SaveData uses it to space interval readings
		/// back from the measurement time.
		/// </summary>
		private double interval = 0;

		public Pro2GoPhParser()
		{
			// parsedData must exist before Initialize resets it. The trees are built afterwards
			// and are never rebuilt.
			this.parsedData = new ParsedData();
			this.Initialize();
			this.BuildMeasurementDecisionTree();
			this.BuildCalibrationDecisionTree();
			this.BuildIntervalDataDecisionTree();
		}

		public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

		/// <summary>
		/// Feeds one line through the parser and always returns an empty string; results leave only
		/// through ParsingCompleted. A null line fails the contract check before any state changes.
		/// </summary>
		public object Parse(string stringResponse)
		{
			ContractChecks.Requires<EasyDirectFatalException>(stringResponse != null, "stringResponse is null");
			// Must run first: a start marker repoints nextNode to a tree root, so the root
			// consumes this same line.
			this.DecideRootNode(stringResponse);

			// Lines that arrive before any start marker are ignored, since Initialize leaves
			// isProcessingStarted false.
			if (this.isProcessingStarted && this.nextNode != null)
			{
				this.nextNode = this.nextNode.ProcessAndReturnNextNode(stringResponse, this.parsedData);
			}

			if (this.nextNode is EmptyNode)
			{
				return string.Empty;
			}

			// An EndNode means the chosen tree has consumed its last line, so the collected report
			// is saved.
			if (this.nextNode is EndNode)
			{
				if (this.isProcessingStarted)
				{
					this.SaveData();
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Measurement report after GLP: date, time, sample id and result, then a branch on the
		/// result unit that decides which lines remain, ending after the user id.
		/// </summary>
		private void BuildMeasurementDecisionTree()
		{
			BaseNode rootNode = new GlpNode();
			BaseNode dateNode = new DateNode();
			BaseNode timeNode = new TimeNode();
			BaseNode sampleIdNode = new SampleIdNode();
			BaseNode resultNode = new ResultNode();
			BaseNode mvresultNode = new ResultmVNode();
			BaseNode offsetNode = new OffsetNode();
			BaseNode temperatureNode = new TemperatureNode();
			BaseNode endPointNode = new EndPointNode();
			BaseNode sensorIdNode = new SensorIdNode();
			BaseNode sensorSerialNumberNode = new SensorSerialNumberNode();
			BaseNode lastCalibrationNode = new LastCalibrationNode();
			BaseNode lastCalibrationTimeNode = new LastCalibrationTimeNode();
			BaseNode instrumentIdNode = new InstrumentIdNode();
			BaseNode instrumentSerialNumberNode = new InstrumentSerialNumberNode();
			BaseNode userIdNode = new UserIdNode();
			BaseNode endNode = new EndNode();

			rootNode.SetNextNode(() => dateNode);

			dateNode.SetNextNode(() => timeNode);

			timeNode.SetNextNode(() => sampleIdNode);

			sampleIdNode.SetNextNode(() => resultNode);

			// A result in a plain mV unit already is the mV value, so it is copied and the
			// separate mV line is skipped. A relative mV unit still has an offset line. Any other
			// unit, or a null unit, is followed by its own mV result line.
			resultNode.SetNextNode(() =>
			{
				if (ParserTokenConstants.UnitsFormV.Any(unit => this.parsedData.MeasurementData.ResultUnit != null && this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
				{
					this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;
					this.parsedData.MeasurementData.ResultInmVUnit = this.parsedData.MeasurementData.ResultUnit;
					return temperatureNode;
				}
				else if (ParserTokenConstants.UnitsForRelativemV.Any(unit => this.parsedData.MeasurementData.ResultUnit != null && this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
				{
					this.parsedData.MeasurementData.ResultInmV = this.parsedData.MeasurementData.Result;
					this.parsedData.MeasurementData.ResultInmVUnit = this.parsedData.MeasurementData.ResultUnit;
					return offsetNode;
				}
				else
				{
					return mvresultNode;
				}
			});

			offsetNode.SetNextNode(() => temperatureNode);

			mvresultNode.SetNextNode(() => temperatureNode);

			temperatureNode.SetNextNode(() => endPointNode);

			endPointNode.SetNextNode(() => sensorIdNode);

			sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

			// Same unit test as above: mV and relative mV reports have no last-calibration lines,
			// so they go straight to the instrument id.
			sensorSerialNumberNode.SetNextNode(() =>
			{
				if (ParserTokenConstants.UnitsFormV.Any(unit => this.parsedData.MeasurementData.ResultUnit != null && this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
				{
					return instrumentIdNode;
				}
				else if (ParserTokenConstants.UnitsForRelativemV.Any(unit => this.parsedData.MeasurementData.ResultUnit != null && this.parsedData.MeasurementData.ResultUnit.Equals(unit, StringComparison.Ordinal)))
				{
					return instrumentIdNode;
				}
				else
				{
					return lastCalibrationNode;
				}
			});

			lastCalibrationNode.SetNextNode(() => lastCalibrationTimeNode);

			lastCalibrationTimeNode.SetNextNode(() => instrumentIdNode);

			instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

			instrumentSerialNumberNode.SetNextNode(() => userIdNode);

			userIdNode.SetNextNode(() => endNode);

			this.measurementTreeRootNode = rootNode;
		}

		/// <summary>
		/// Calibration report started by a date line: the header lines, then a loop that runs once
		/// per buffer until the calibration mode line closes it.
		/// </summary>
		private void BuildCalibrationDecisionTree()
		{
			BaseNode rootNode = new DateNode();

			BaseNode timeNode = new TimeNode();

			BaseNode sensorIdNode = new SensorIdNode();
			BaseNode sensorSerialNumberNode = new SensorSerialNumberNode();
			BaseNode instrumentIdNode = new InstrumentIdNode();
			BaseNode instrumentSerialNumberNode = new InstrumentSerialNumberNode();

			BaseNode calibrationIonDeciderNode = new PhCalibrationIonDeciderNode();
			BaseNode calibrationUnitNode = new PhCalibrationUnitNode();
			BaseNode resultmVNode = new CalibrationResultmVNode();

			rootNode.SetNextNode(() => timeNode);

			timeNode.SetNextNode(() => sensorIdNode);

			sensorIdNode.SetNextNode(() => sensorSerialNumberNode);

			sensorSerialNumberNode.SetNextNode(() => instrumentIdNode);

			instrumentIdNode.SetNextNode(() => instrumentSerialNumberNode);

			instrumentSerialNumberNode.SetNextNode(() => calibrationIonDeciderNode);

			// A non-empty ion type switches the mode to PhIon for this report; Initialize puts it
			// back to Ph.
			calibrationIonDeciderNode.SetNextNode(() =>
			{
				if (!string.IsNullOrEmpty(this.parsedData.CalibrationData.IonType))
				{
					this.measurementMode = MeasurementModes.PhIon;
					return calibrationUnitNode;
				}
				else
				{
					return resultmVNode;
				}
			});

			BaseNode bufferStandardDeciderNode = new PhCalibrationBufferStandardDeciderNode();
			BaseNode temperatureCalibrationNode = new TemperatureCalibrationNode();
			BaseNode calibrationSlopeDeciderNode = new PhCalibrationSlopeDeciderNode();
			BaseNode slopePercentageCalibrationNode = new SlopePercentageCalibrationNode();
			BaseNode offsetCalibrationNode = new OffsetCalibrationNode();
			BaseNode calibrationModeNode = new CalibrationModeNode();
			BaseNode endPointNode = new EndPointNode();
			BaseNode userIdNode = new UserIdNode();
			BaseNode endNode = new EndNode();

			// After each buffer standard line, an empty CalibrationMode means another buffer
			// follows with its mV result. A mode that has been read means the loop is over and the
			// end point comes next.
			bufferStandardDeciderNode.SetNextNode(() => string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode) ? resultmVNode : endPointNode);

			resultmVNode.SetNextNode(() => temperatureCalibrationNode);

			temperatureCalibrationNode.SetNextNode(() => calibrationSlopeDeciderNode);

			// If the last buffer set already has a slope, its slope percentage and offset follow;
			// otherwise another mV result line is expected. A null BufferValueSets counts as a
			// slope being present.
			calibrationSlopeDeciderNode.SetNextNode(() => this.parsedData.BufferValueSets == null || !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope) ? slopePercentageCalibrationNode : resultmVNode);

			slopePercentageCalibrationNode.SetNextNode(() => offsetCalibrationNode);

			// The same test chooses between closing the loop with the calibration mode line and
			// going back for the next buffer standard.
			offsetCalibrationNode.SetNextNode(() => this.parsedData.BufferValueSets == null || !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope) ? calibrationModeNode : bufferStandardDeciderNode);

			calibrationModeNode.SetNextNode(() => endPointNode);

			endPointNode.SetNextNode(() => userIdNode);

			userIdNode.SetNextNode(() => endNode);

			BaseNode bufferStandardDeciderNodeIon = new PhCalibrationBufferStandardDeciderNode();
			BaseNode resultmVNodeIon = new CalibrationResultmVNode();
			BaseNode temperatureCalibrationNodeIon = new TemperatureCalibrationNode();
			BaseNode calibrationSlopeDeciderNodeIon = new PhCalibrationSlopeDeciderNode();
			BaseNode slopePercentageCalibrationNodeIon = new SlopePercentageCalibrationNode();
			BaseNode offsetCalibrationNodeIon = new OffsetCalibrationNode();
			BaseNode calibrationModeNodeIon = new CalibrationModeNode();
			BaseNode endPointNodeIon = new EndPointNode();
			BaseNode userIdNodeIon = new UserIdNode();
			BaseNode endNodeIon = new EndNode();

			calibrationUnitNode.SetNextNode(() => bufferStandardDeciderNodeIon);

			bufferStandardDeciderNodeIon.SetNextNode(() => string.IsNullOrEmpty(this.parsedData.CalibrationData.CalibrationMode) ? resultmVNode : endPointNode);

			resultmVNodeIon.SetNextNode(() => temperatureCalibrationNodeIon);

			temperatureCalibrationNodeIon.SetNextNode(() => calibrationSlopeDeciderNodeIon);

			calibrationSlopeDeciderNodeIon.SetNextNode(() => this.parsedData.BufferValueSets == null || !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope) ? slopePercentageCalibrationNodeIon : resultmVNodeIon);

			slopePercentageCalibrationNodeIon.SetNextNode(() => offsetCalibrationNodeIon);

			offsetCalibrationNodeIon.SetNextNode(() => this.parsedData.BufferValueSets == null || !string.IsNullOrEmpty(this.parsedData.BufferValueSets.Last().Slope) ? calibrationModeNodeIon : bufferStandardDeciderNodeIon);

			calibrationModeNodeIon.SetNextNode(() => endPointNodeIon);

			endPointNodeIon.SetNextNode(() => userIdNodeIon);

			userIdNodeIon.SetNextNode(() => endNodeIon);

			this.calibrationTreeRootNode = rootNode;
		}

		private void BuildIntervalDataDecisionTree()
		{
			// Each interval reading is a one-line report, so the tree ends right after it and
			// every such line triggers SaveData.
			BaseNode rootNode = new IntervalDataNode();
			BaseNode endNode = new EndNode();

			rootNode.SetNextNode(() => endNode);

			this.intervalDataTreeRootNode = rootNode;
		}

		/// <summary>
		/// Chooses the tree for the current line. Lines that are not start markers leave nextNode
		/// unchanged.
		/// </summary>
		private void DecideRootNode(string stringResponse)
		{
			if (stringResponse.Equals("GLP", StringComparison.Ordinal))
			{
				// A GLP that follows interval readings keeps the collected interval data so it is
				// saved with this measurement. Otherwise the previous report is discarded.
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
				// Reached only when nextNode is not already a DateNode. This keeps the date line
				// that the measurement tree expects right after GLP from being taken as a
				// calibration start.
				this.Initialize();

				this.nextNode = this.calibrationTreeRootNode;
				this.measurementType = MeasurementTypes.Calibration;
				this.isProcessingStarted = true;
			}

			// Checked separately from the branches above. In a run of interval lines, only the
			// first one resets state, so later readings add to the same collection.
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
		/// Stamps and publishes the finished report. With no handler attached nothing happens, not
		/// even the timing update, and any exception is logged instead of reaching Parse.
		/// </summary>
		private void SaveData()
		{
			try
			{
				EventHandler<ParsingCompletedEventArgs> handler = this.ParsingCompleted;
				if (handler != null)
				{
					// The first save of a series has no earlier save, so its start time becomes
					// now and the interval computed below comes out near zero.
					if (this.isStartingReading)
					{
						this.perviousDateTime = DateTime.Now;
						this.isStartingReading = false;
					}

					// Both records get the mode and type. This includes interval saves, which
					// match neither branch below and publish nothing.
					this.parsedData.CalibrationData.MeasurementMode = this.parsedData.MeasurementData.MeasurementMode = this.measurementMode;
					this.parsedData.CalibrationData.MeasurementType = this.parsedData.MeasurementData.MeasurementType = this.measurementType;

					if (this.measurementType == MeasurementTypes.Calibration)
					{
						this.parsedData.CalibrationData.PcDateTime = DateTime.Now;
						this.parsedData.CalibrationData.InstrumentDataId = Guid.NewGuid();

						List<CalibrationInstrumentData> savingObjects = new List<CalibrationInstrumentData>();

						if (this.parsedData.BufferValueSets != null && this.parsedData.BufferValueSets.Any())
						{
							// Per-buffer values are joined with "; " in buffer order, skipping
							// blank ones, while each unit comes from the last set only.
							this.parsedData.CalibrationData.BufferStandardValue = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
							this.parsedData.CalibrationData.BufferStandardUnit = this.parsedData.BufferValueSets.Last().BufferStandardUnit;

							this.parsedData.CalibrationData.Slope = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
							this.parsedData.CalibrationData.SlopeUnit = this.parsedData.BufferValueSets.Last().SlopeUnit;

							this.parsedData.CalibrationData.SlopePercentage = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
							this.parsedData.CalibrationData.SlopePercentageUnit = this.parsedData.BufferValueSets.Last().SlopePercentageUnit;

							this.parsedData.CalibrationData.Offset = string.Join("; ", this.parsedData.BufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
							this.parsedData.CalibrationData.OffsetUnit = this.parsedData.BufferValueSets.Last().OffsetUnit;

							// Buffer sets get measurement times 10/3 ms apart after the
							// calibration time (about 3.33, 6.67 and 10 ms for three sets), which
							// keeps them distinct and in order.
							var bufferMilliSeconds = 10 / 3d;

							this.parsedData.BufferValueSets.ForEach(data =>
							{
								data.PcDateTime = this.parsedData.CalibrationData.PcDateTime;
								data.MeasurementDateTime = this.parsedData.CalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);

								// Links each buffer row to the calibration record, which is added
								// to the list after them.
								data.ChildInstrumentDataId = this.parsedData.CalibrationData.InstrumentDataId;
								data.MeasurementMode = this.measurementMode;
								data.MeasurementType = this.measurementType;
								data.InstrumentDataId = Guid.NewGuid();
								bufferMilliSeconds += 10 / 3d;
							});

							savingObjects.AddRange(this.parsedData.BufferValueSets);
						}

						savingObjects.Add(this.parsedData.CalibrationData);

						handler(this, new ParsingCompletedEventArgs(savingObjects));
					}
					else if (this.measurementType == MeasurementTypes.Measurement)
					{
						this.parsedData.MeasurementData.PcDateTime = DateTime.Now;
						this.parsedData.MeasurementData.InstrumentDataId = Guid.NewGuid();

						List<MeasurementInstrumentData> savingObjects;

						// Interval readings are placed before the measurement time, spaced by
						// interval. Example: interval 5 with three readings gives offsets of -15,
						// -10 and -5 seconds, so the last reading sits one interval before the
						// measurement.
						if (this.parsedData.IntervalDatas.Any())
						{
							// This value comes from earlier saves, because interval is recomputed
							// only at the end of this method.
							var bufferSeconds = this.interval;
							int id = this.parsedData.IntervalDatas.Count;

							bufferSeconds = (-bufferSeconds) * id;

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

						// Ends the timing series, so the next interval reading starts a new one.
						this.isStartingReading = true;
						// This is the list that parsedData holds, so the measurement record is
						// appended to that list itself.
						savingObjects = this.parsedData.IntervalDatas;

						savingObjects.Add(this.parsedData.MeasurementData);
						handler(this, new ParsingCompletedEventArgs(savingObjects));
					}

					if (this.perviousDateTime is { })
					{
						// Interval becomes the rounded number of seconds since the previous save.
						// With readings 5 s apart it settles at 5, and the next GLP save uses that
						// value.
						var currentDateTime = DateTime.Now;
						this.interval = (currentDateTime - this.perviousDateTime).TotalSeconds;
						this.interval = Math.Round(this.interval);
						this.perviousDateTime = currentDateTime;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
			}
		}

		/// <summary>
		/// Clears collected data and returns to the idle state: Ph mode, Measurement type and no
		/// report in progress.
		/// </summary>
		public void Initialize()
		{
			this.parsedData.Initialize();
			this.measurementMode = MeasurementModes.Ph;
			this.measurementType = MeasurementTypes.Measurement;
			// While nextNode is EmptyNode, Parse returns early until a start marker chooses a
			// tree.
			this.nextNode = new EmptyNode();
			this.isProcessingStarted = false;
		}
	}
}
