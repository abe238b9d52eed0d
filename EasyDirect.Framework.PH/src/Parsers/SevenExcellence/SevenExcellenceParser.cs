/*
 * Turns a stream of XML telegrams from a seven excellence meter into pH, conductivity and
 * dissolved-oxygen instrument records and hands them to subscribers through the ParsingCompleted
 * event. Telegrams arrive one per Parse call and must come in order: a method telegram opens a
 * run, result messages fill the shared MultiMethodParsedData and a pending collection, and an
 * EndOfMethod telegram closes the run and raises the event. The parser keeps state between calls
 * (the stored method, the pending collection and the started flag), so result messages outside a
 * run are ignored. Calibration records are built as a parent record plus linked buffer-set
 * records, and measurement records can carry interval records linked the same way.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    #region Namespaces

    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;

    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Parsers.SevenExcellence.EndOfMethods;
    using EasyDirect.Framework.PH.Parsers.SevenExcellence.Results;

    using EasyDirect.PH.BusinessObjects;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Parser for seven excellence meter.
    /// </summary>
    public class SevenExcellenceParser : IParser
    {
        /// <summary>
        /// The parsed data
        /// </summary>
        private readonly MultiMethodParsedData parsedData;

        /// <summary>
        /// The method parser.
        /// </summary>
        private readonly MethodParser parseMethod;

        /// <summary>
        /// The result message parser.
        /// </summary>
        private readonly ResultMessageParser parseResultMessage;

        /// <summary>
        /// The parse end of method.
        /// </summary>
        private readonly ParseEndOfMethod parseEndOfMethod;

        /// <summary>
        /// Occurs when [parsing completed].
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        /// <summary>
        /// the parsedDataCollection field
        /// </summary>
        private readonly List<PhBaseInstrumentData> parsedDataCollection;

        /// <summary>
        /// determine whether the result message is in the method or not
        /// </summary>
        private bool isprocessingStarted;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenExcellenceParser" /> class.
        /// </summary>
        public SevenExcellenceParser()
        {
            // One shared parsed-data object is reused for the parser's whole lifetime; each method
            // telegram clears it instead of replacing it, so the helper parsers below always fill
            // the same instance.
            this.parsedData = new MultiMethodParsedData();
            this.parseMethod = new MethodParser();
            this.parseResultMessage = new ResultMessageParser();
            // The result-message parser can push the current record into the pending collection in
            // the middle of its own Parse call by raising this event, which runs
            // AddParsedDataToCollection against the same shared state.
            this.parseResultMessage.FireAddParsedDataToCollection += this.AddParsedDataToCollection;
            this.parseEndOfMethod = new ParseEndOfMethod();
            this.parsedDataCollection = new List<PhBaseInstrumentData>();
            // False until a method telegram arrives; result and end-of-method telegrams are
            // skipped while it is false.
            this.isprocessingStarted = false;
            // Resets parsed data and the measurement type so the first telegram starts from
            // defaults.
            this.Initialize();
        }

        /// <summary>
        /// Holds the method telegram of the current run; each result message parses it again, and
        /// the BOD path at end of method passes it to the BCV parser, so it must stay set until the
        /// run ends.
        /// </summary>
        private method methodCopy;

        /// <summary>
        /// The measurement type
        /// </summary>
        private MeasurementTypes measurementType;

        /// <summary>
        /// To initialize the parser.
        /// </summary>
        public void Initialize()
        {
            // Called at start, at each new method, and after every record is added, so the shared
            // data is emptied once a record has been taken into the pending collection.
            this.parsedData.Initialize();
            // Measurement is the default; the Add and Save methods overwrite it from
            // IsMeasurementData before they use it.
            this.measurementType = MeasurementTypes.Measurement;
        }

        /// <summary>
        /// Method to parse XML string.
        /// </summary>
        /// <param name="stringResponse">XML string</param>
        /// <returns>Parsed object.</returns>
        public object Parse(string stringResponse)
        {
            // This check sits outside the try block, so whatever it throws for null input reaches
            // the caller instead of being logged.
            ContractChecks.Requires<EasyDirectFatalException>(stringResponse != null, "stringResponse is null");
            try
            {
                Telegram telegram;
                // An XML deserialization failure comes back as an EasyDirectException, which the
                // outer catch logs; Parse then still returns true.
                telegram = DeSerializeResult(stringResponse);
                if (telegram != null)
                {
                    var recordName = telegram.Item;
                    // A method telegram starts a new run and throws away any pending, unsent
                    // records of an earlier run that had no EndOfMethod.
                    if (recordName is method)
                    {
                        this.Initialize();
                        this.parsedData.ClearData();
                        this.parsedDataCollection.Clear();
                        this.isprocessingStarted = true;
                        // The method is stored because later result messages and the end-of-method
                        // step parse it again.
                        this.methodCopy = recordName as method;

                        /*Parse the method details*/
                        this.parseMethod.AnalyzeMethod(this.methodCopy, this.parsedData);
                    }
                    else if (recordName is ResultMessage && this.isprocessingStarted)
                    {
                        // Failures while parsing a result message return false; failures anywhere
                        // else are only logged and Parse returns true.
                        try
                        {
                            ResultMessage resultMessage = recordName as ResultMessage;
                            // The concrete type of the result item picks the measurement mode; a
                            // temperature result only sets the temperature flag and keeps the
                            // previous mode.
                            this.SetMeasurementMode(resultMessage.result.Item.GetType());
                            // A group id that has no colon, or is null, or whose tokens are
                            // shorter than their expected prefixes, leaves the earlier group
                            // values in place or throws into the catch below.
                            this.SetMeasurementTypeAndNumber(resultMessage.groupid);
                            /* Before Parsing the result message analyze the method to check whether its a multi method. */

                            this.parseMethod.Parse(this.methodCopy, this.parsedData);
                            // The method is parsed before the result message so multi-method
                            // settings are in place when the result is read; the result parser may
                            // itself add a record to the pending collection through the subscribed
                            // event.
                            this.parseResultMessage.Parse(resultMessage, this.parsedData);
                        }
                        catch (Exception ex)
                        {

                            // Logged and reported as false; the run stays open, so later result
                            // messages of the same method are still processed.
                            Logger.LogError(ex);
                            return false;
                        }

                        // Only a plain measurement result is added here; interval, sensor-test,
                        // calculation, BOD and BCV results are handled by the branch below or at
                        // end of method.
                        if (this.parsedData.IsMeasurementData && !this.parsedData.IsIntervalResultMessage && !this.parsedData.IsSensorTest
                            && !this.parsedData.IsCalculationAvailable && !this.parsedData.IsBodResult && !this.parsedData.IsBcvResult)
                        {
                            /* Endpoint: format */
                            string temporaryEndpointFormat = this.parsedData.MultiMethodMeasurementData.EndpointFormat;
                            // Parsing the method again restores method-level fields for this
                            // record; EndpointFormat is saved before and restored after so
                            // whatever this parse writes there does not replace the value from the
                            // result.
                            this.parseMethod.Parse(this.methodCopy, this.parsedData);
                            this.parsedData.MultiMethodMeasurementData.EndpointFormat = temporaryEndpointFormat;

                            // With a manual endpoint the interval setting does not apply, so it is
                            // blanked; for example format "manual" in any letter case clears
                            // EndpointInterval.
                            if (temporaryEndpointFormat.Equals("Manual", StringComparison.OrdinalIgnoreCase))
                            {
                                this.parsedData.MultiMethodMeasurementData.EndpointInterval = string.Empty;
                            }

                            // Duplicate group ids are dropped inside AddParsedDataToCollection, so
                            // a second result with the same group id adds nothing.
                            this.AddParsedDataToCollection();
                        }
                        else if (this.parsedData.IsCalculationAvailable)
                        {
                            // A calculation result carries no record of its own; its ten
                            // calculation values are copied onto every measurement record already
                            // pending, for example two pending measurements both get the same
                            // Calculation1 to Calculation10.
                            foreach (PhBaseInstrumentData phBaseInstrumentData in this.parsedDataCollection)
                            {
                                // Calibration and buffer records in the collection are skipped
                                // because the calculations belong to measurements only.
                                if (phBaseInstrumentData.MeasurementType == MeasurementTypes.Measurement)
                                {
                                    MultiMethodMeasurementData multiMethodMeasurementData = phBaseInstrumentData as MultiMethodMeasurementData;
                                    if (multiMethodMeasurementData != null)
                                    {
                                        multiMethodMeasurementData.Calculation1 = this.parsedData.MultiMethodMeasurementData.Calculation1;
                                        multiMethodMeasurementData.Calculation2 = this.parsedData.MultiMethodMeasurementData.Calculation2;
                                        multiMethodMeasurementData.Calculation3 = this.parsedData.MultiMethodMeasurementData.Calculation3;
                                        multiMethodMeasurementData.Calculation4 = this.parsedData.MultiMethodMeasurementData.Calculation4;
                                        multiMethodMeasurementData.Calculation5 = this.parsedData.MultiMethodMeasurementData.Calculation5;
                                        multiMethodMeasurementData.Calculation6 = this.parsedData.MultiMethodMeasurementData.Calculation6;
                                        multiMethodMeasurementData.Calculation7 = this.parsedData.MultiMethodMeasurementData.Calculation7;
                                        multiMethodMeasurementData.Calculation8 = this.parsedData.MultiMethodMeasurementData.Calculation8;
                                        multiMethodMeasurementData.Calculation9 = this.parsedData.MultiMethodMeasurementData.Calculation9;
                                        multiMethodMeasurementData.Calculation10 = this.parsedData.MultiMethodMeasurementData.Calculation10;
                                        // The flag is cleared inside the loop, but the loop
                                        // condition was already decided, so every remaining
                                        // measurement item is still updated.
                                        this.parsedData.IsCalculationAvailable = false;
                                    }

                                }
                            }
                        }
                    }
                    else if (recordName is EndOfMethod && this.isprocessingStarted)
                    {
                        // The end-of-method parser gets both the pending collection and the shared
                        // data so it can finish records that are already queued.
                        EndOfMethod endOfMethod = recordName as EndOfMethod;
                        // Its outcome decides which of the three save paths below runs, through
                        // IsBodResult, IsMeasurementData and IsSensorTest.
                        this.parseEndOfMethod.Parse(endOfMethod, this.parsedDataCollection, this.parsedData);
                        // A BOD result is finished here: the mode is forced to BOD and marked as
                        // measurement, the BCV record is parsed from the stored method, and
                        // end-of-method parsing runs a second time with that state.
                        if (this.parsedData.IsBodResult)
                        {
                            this.parsedData.CurrentMeasurementMode = MeasurementModes.Bod;
                            this.parsedData.IsMeasurementData = true;
                            this.parseResultMessage.ParseBcvRecord(this.parseMethod, this.methodCopy, this.parsedData);
                            // The second pass sees the BOD mode and measurement flag set above,
                            // which the first pass did not.
                            this.parseEndOfMethod.Parse(endOfMethod, this.parsedDataCollection, this.parsedData);
                            // Unlike the result-message branch, the values come from the top-level
                            // Calculation1 to Calculation10 of the parsed data, and the flag is
                            // not cleared here.
                            if (this.parsedData.IsCalculationAvailable)
                            {
                                foreach (PhBaseInstrumentData phBaseInstrumentData in this.parsedDataCollection)
                                {
                                    if (phBaseInstrumentData.MeasurementType == MeasurementTypes.Measurement)
                                    {
                                        MultiMethodMeasurementData multiMethodMeasurementData = phBaseInstrumentData as MultiMethodMeasurementData;
                                        if (multiMethodMeasurementData != null)
                                        {
                                            multiMethodMeasurementData.Calculation1 = this.parsedData.Calculation1;
                                            multiMethodMeasurementData.Calculation2 = this.parsedData.Calculation2;
                                            multiMethodMeasurementData.Calculation3 = this.parsedData.Calculation3;
                                            multiMethodMeasurementData.Calculation4 = this.parsedData.Calculation4;
                                            multiMethodMeasurementData.Calculation5 = this.parsedData.Calculation5;
                                            multiMethodMeasurementData.Calculation6 = this.parsedData.Calculation6;
                                            multiMethodMeasurementData.Calculation7 = this.parsedData.Calculation7;
                                            multiMethodMeasurementData.Calculation8 = this.parsedData.Calculation8;
                                            multiMethodMeasurementData.Calculation9 = this.parsedData.Calculation9;
                                            multiMethodMeasurementData.Calculation10 = this.parsedData.Calculation10;
                                        }
                                    }
                                }
                            }
                            // The BOD run sends every pending record, each as its own event or as
                            // a parent plus interval records.
                            this.SaveDataCollection();
                        }
                        else if (!this.parsedData.IsMeasurementData)
                        {
                            // Non-measurement runs, such as a calibration, send the single record
                            // held in the shared data instead of the pending collection.
                            this.SaveData();
                        }
                        else
                        {
                            // Measurement runs send the pending collection first; a sensor test
                            // then also sends the current record as a calibration by turning the
                            // measurement flag off.
                            this.SaveDataCollection();
                            if (this.parsedData.IsSensorTest)
                            {
                                this.parsedData.IsMeasurementData = false;
                                this.SaveData();
                            }
                        }
                        // Closes the run so stray result messages are ignored until the next
                        // method telegram.
                        this.isprocessingStarted = false;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
            // True is returned for every telegram type, including unknown items, null telegrams
            // and logged failures, except a failed result-message parse.
            return true;
        }

        /// <summary>
        /// To Add Parsed Data To Collection.
        /// </summary>
        private void AddParsedDataToCollection()
        {
            // Errors are logged and swallowed so the result-message parser that raised this event
            // is not interrupted.
            try
            {
                // The record kind follows IsMeasurementData: measurement when it is true,
                // calibration otherwise.
                if (this.parsedData.IsMeasurementData)
                {
                    this.measurementType = MeasurementTypes.Measurement;
                }
                else
                {
                    this.measurementType = MeasurementTypes.Calibration;
                }

                // Mode and type are written to both the calibration and measurement objects so
                // whichever one is stored carries the same values.
                this.parsedData.MultiMethodCalibrationData.MeasurementMode = this.parsedData.MultiMethodMeasurementData.MeasurementMode = this.parsedData.CurrentMeasurementMode;
                this.parsedData.MultiMethodCalibrationData.MeasurementType = this.parsedData.MultiMethodMeasurementData.MeasurementType = this.measurementType;

                if (this.measurementType == MeasurementTypes.Measurement)
                {
                    // BOD measurements are always added, even when a record with the same group id
                    // is already pending.
                    if (this.parsedData.MultiMethodMeasurementData.MeasurementMode == MeasurementModes.Bod)
                    {
                        this.parsedDataCollection.Add(this.parsedData.MultiMethodMeasurementData);
                    }
                    else if (this.parsedDataCollection.Where(data => data.MeasurementType == MeasurementTypes.Measurement).Cast<MultiMethodMeasurementData>().ToList().All(data => data.GroupId != this.parsedData.MultiMethodMeasurementData.GroupId))
                    {
                        // Other measurements are added only when no pending measurement has the
                        // same GroupId, so each group appears once; for example a second result
                        // with group "MeasType1:Measure1" is dropped.
                        this.parsedDataCollection.Add(this.parsedData.MultiMethodMeasurementData);
                    }
                }
                else if (this.measurementType == MeasurementTypes.Calibration)
                {
                    // The calibration gets its own id here so each buffer set below can point to
                    // it through ChildInstrumentDataId.
                    this.parsedData.MultiMethodCalibrationData.PcDateTime = DateTime.Now;
                    this.parsedData.MultiMethodCalibrationData.InstrumentDataId = Guid.NewGuid();

                    // With no buffer sets the calibration record is added alone and keeps its
                    // fields unchanged.
                    if (this.parsedData.MultiMethodBufferValueSets.Any())
                    {
                        // Buffer values are joined with "; " and blank entries are skipped; for
                        // example "4.01", "" and "7.00" give "4.01; 7.00", while units come only
                        // from the last buffer set.
                        this.parsedData.MultiMethodCalibrationData.BufferStandardValue = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                        this.parsedData.MultiMethodCalibrationData.BufferStandardUnit = this.parsedData.MultiMethodBufferValueSets.Last().BufferStandardUnit;
                        this.parsedData.MultiMethodCalibrationData.Slope = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                        this.parsedData.MultiMethodCalibrationData.SlopeUnit = this.parsedData.MultiMethodBufferValueSets.Last().SlopeUnit;
                        this.parsedData.MultiMethodCalibrationData.SlopePercentage = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                        this.parsedData.MultiMethodCalibrationData.SlopePercentageUnit = this.parsedData.MultiMethodBufferValueSets.Last().SlopePercentageUnit;
                        this.parsedData.MultiMethodCalibrationData.Offset = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                        this.parsedData.MultiMethodCalibrationData.OffsetUnit = this.parsedData.MultiMethodBufferValueSets.Last().OffsetUnit;

                        // Set the Time in HH:mm:ss format in MultiMethodCalibrationData.
                        this.parsedData.MultiMethodCalibrationData.MeasurementDateTime = this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.AddMilliseconds(
                            -this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.Millisecond);

                        // After the parent time is cut to whole seconds, buffer set n gets the
                        // parent time plus n times this value in milliseconds: about 3.33, 6.67
                        // and 10 ms for three sets, so they sort after the parent and in list
                        // order.
                        double bufferMilliSeconds = 3.3333333333333335;


                        this.parsedData.MultiMethodBufferValueSets.ForEach(data =>
                        {
                            data.PcDateTime = this.parsedData.MultiMethodCalibrationData.PcDateTime;
                            data.MeasurementDateTime = this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                            data.ChildInstrumentDataId = this.parsedData.MultiMethodCalibrationData.InstrumentDataId;
                            data.MeasurementMode = this.parsedData.CurrentMeasurementMode;
                            data.MeasurementType = this.measurementType;
                            // Each buffer set also gets a fresh id of its own, besides the parent
                            // link.
                            data.InstrumentDataId = Guid.NewGuid();
                            bufferMilliSeconds += 3.3333333333333335;
                        });
                    }

                    List<MultiMethodCalibrationData> collection;
                    collection = this.parsedData.MultiMethodBufferValueSets;

                    // The calibration record is appended after its buffer sets, so it comes last
                    // in what is added to the pending collection.
                    collection.Add(this.parsedData.MultiMethodCalibrationData);
                    this.parsedDataCollection.AddRange(collection);
                }
                // Resets the shared data after every add, so the next result message starts from
                // empty data.
                this.Initialize();
            }
            catch (Exception e)
            {
                // A failure here is only logged, and Initialize is then skipped, so the shared
                // data keeps its values.
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// To Add sensor test To Collection.
        /// </summary>
        private void AddSensorTestToCollection()
        {
            // Same classification as AddParsedDataToCollection, but without buffer aggregation,
            // timestamps or duplicate checks: exactly one record is added.
            try
            {
                if (this.parsedData.IsMeasurementData)
                {
                    this.measurementType = MeasurementTypes.Measurement;
                }
                else
                {
                    this.measurementType = MeasurementTypes.Calibration;
                }

                this.parsedData.MultiMethodCalibrationData.MeasurementMode = this.parsedData.MultiMethodMeasurementData.MeasurementMode = this.parsedData.CurrentMeasurementMode;
                this.parsedData.MultiMethodCalibrationData.MeasurementType = this.parsedData.MultiMethodMeasurementData.MeasurementType = this.measurementType;

                if (this.measurementType == MeasurementTypes.Calibration)
                {
                    // Calibration is stored as a single record, with no buffer sets attached.
                    this.parsedDataCollection.Add(this.parsedData.MultiMethodCalibrationData);
                }
                else if (this.measurementType == MeasurementTypes.Measurement)
                {
                    this.parsedDataCollection.Add(this.parsedData.MultiMethodMeasurementData);
                }
                // Resets the shared data once the record is queued.
                this.Initialize();
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// To save data collection.
        /// </summary>
        private void SaveDataCollection()
        {
            // The handler is copied once so a subscriber removed during sending does not change
            // this run; with no subscriber nothing is sent and the pending records stay.
            EventHandler<ParsingCompletedEventArgs> handler = this.ParsingCompleted;
            if (handler != null)
            {
                // One event is raised per pending item, in collection order, except that a
                // measurement with stored interval data is sent together with its interval
                // records.
                foreach (PhBaseInstrumentData item in this.parsedDataCollection)
                {
                    if (item.MeasurementType == MeasurementTypes.Measurement)
                    {
                        MultiMethodMeasurementData multiMethodMeasurementData = item as MultiMethodMeasurementData;
                        if (multiMethodMeasurementData != null)
                        {
                            // Interval records for a group are looked up by the measurement's
                            // GroupId; a null GroupId skips the lookup and the record is sent
                            // alone.
                            if (multiMethodMeasurementData.GroupId != null && this.parsedData.IntervalDataStorage.ContainsKey(multiMethodMeasurementData.GroupId))
                            {
                                multiMethodMeasurementData.PcDateTime = DateTime.Now;
                                // A fresh id is given to the parent first so every interval record
                                // can be linked to it.
                                multiMethodMeasurementData.InstrumentDataId = Guid.NewGuid();

                                List<MultiMethodMeasurementData> multiMethodMeasurementDataCollection = this.parsedData.IntervalDataStorage[multiMethodMeasurementData.GroupId];
                                if (multiMethodMeasurementDataCollection.Any())
                                {
                                    multiMethodMeasurementDataCollection.ForEach(
                                        data =>
                                           {
                                               data.PcDateTime = multiMethodMeasurementData.PcDateTime;
                                               data.ChildInstrumentDataId = multiMethodMeasurementData.InstrumentDataId;
                                               data.MeasurementMode = multiMethodMeasurementData.MeasurementMode;
                                               data.MeasurementType = multiMethodMeasurementData.MeasurementType;
                                               // Each interval record takes its time, mode and type
                                               // from the parent and gets its own new id.
                                               data.InstrumentDataId = Guid.NewGuid();
                                           });
                                }

                                // The parent is appended to the stored interval list itself, so
                                // that list grows with each call for the same group.
                                multiMethodMeasurementDataCollection.Add(multiMethodMeasurementData);
                                if (multiMethodMeasurementData.MethodTypeId == "Interval")
                                {
                                    // For the "Interval" method type the first entry is dropped
                                    // before sending; for example interval records A, B plus
                                    // parent P are sent as B, P.
                                    multiMethodMeasurementDataCollection.RemoveAt(0);
                                }

                                // The event receives the stored interval list itself, parent last.
                                handler(this, new ParsingCompletedEventArgs(multiMethodMeasurementDataCollection));
                            }
                            else
                            {
                                multiMethodMeasurementData.PcDateTime = DateTime.Now;
                                multiMethodMeasurementData.InstrumentDataId = Guid.NewGuid();
                                // Measurements without interval data are sent alone, with a send
                                // time and a new id.
                                handler(this, new ParsingCompletedEventArgs(new[] { multiMethodMeasurementData }));
                            }
                        }
                    }
                    else
                    {
                        // Calibration and buffer records get a send time and new id and are sent
                        // one per event, so buffer-set ids assigned earlier are replaced here.
                        item.PcDateTime = DateTime.Now;
                        item.InstrumentDataId = Guid.NewGuid();
                        handler(this, new ParsingCompletedEventArgs(new[] { item }));
                    }
                }
            }
        }

        /// <summary>
        /// To save data.
        /// </summary>
        private void SaveData()
        {
            // Sends the one record held in the shared data; used when the run has no measurement
            // data and for the extra sensor-test calibration.
            try
            {
                EventHandler<ParsingCompletedEventArgs> handler = this.ParsingCompleted;
                if (handler != null)
                {
                    // The record kind is read again here because the sensor-test path turns
                    // IsMeasurementData off just before calling this method.
                    if (this.parsedData.IsMeasurementData)
                    {
                        this.measurementType = MeasurementTypes.Measurement;
                    }
                    else
                    {
                        this.measurementType = MeasurementTypes.Calibration;
                    }

                    this.parsedData.MultiMethodCalibrationData.MeasurementMode = this.parsedData.MultiMethodMeasurementData.MeasurementMode = this.parsedData.CurrentMeasurementMode;
                    this.parsedData.MultiMethodCalibrationData.MeasurementType = this.parsedData.MultiMethodMeasurementData.MeasurementType = this.measurementType;
                    if (this.measurementType == MeasurementTypes.Calibration)
                    {
                        // The parent id is set before the buffer loop below so every buffer set
                        // links to it.
                        this.parsedData.MultiMethodCalibrationData.PcDateTime = DateTime.Now;
                        this.parsedData.MultiMethodCalibrationData.InstrumentDataId = Guid.NewGuid();
                        List<MultiMethodCalibrationData> multiMethodCalibrationDataCollection;
                        if (this.parsedData.MultiMethodBufferValueSets.Any())
                        {
                            // Builds the calibration summary the same way as
                            // AddParsedDataToCollection: non-blank buffer values joined with "; "
                            // and units from the last set.
                            this.parsedData.MultiMethodCalibrationData.BufferStandardValue = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.BufferStandardValue)).Select(data => data.BufferStandardValue));
                            this.parsedData.MultiMethodCalibrationData.BufferStandardUnit = this.parsedData.MultiMethodBufferValueSets.Last().BufferStandardUnit;
                            this.parsedData.MultiMethodCalibrationData.Slope = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Slope)).Select(data => data.Slope));
                            this.parsedData.MultiMethodCalibrationData.SlopeUnit = this.parsedData.MultiMethodBufferValueSets.Last().SlopeUnit;
                            this.parsedData.MultiMethodCalibrationData.SlopePercentage = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.SlopePercentage)).Select(data => data.SlopePercentage));
                            this.parsedData.MultiMethodCalibrationData.SlopePercentageUnit = this.parsedData.MultiMethodBufferValueSets.Last().SlopePercentageUnit;
                            this.parsedData.MultiMethodCalibrationData.Offset = string.Join("; ", this.parsedData.MultiMethodBufferValueSets.Where(data => !string.IsNullOrWhiteSpace(data.Offset)).Select(data => data.Offset));
                            this.parsedData.MultiMethodCalibrationData.OffsetUnit = this.parsedData.MultiMethodBufferValueSets.Last().OffsetUnit;
                            // Endpoint format and criteria are blanked for a calibration that has
                            // buffer sets.
                            this.parsedData.MultiMethodCalibrationData.EndpointFormat = string.Empty;
                            this.parsedData.MultiMethodCalibrationData.EndpointCriteria = string.Empty;

                            // Set the Time in HH:mm:ss format in MultiMethodCalibrationData.
                            this.parsedData.MultiMethodCalibrationData.MeasurementDateTime =
                                this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.AddMilliseconds(
                                    -this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.Millisecond);

                            // Buffer set n is placed n times this many milliseconds after the
                            // whole-second parent time, about 3.33, 6.67 and 10 ms for three sets.
                            double bufferMilliSeconds = 3.3333333333333335;


                            this.parsedData.MultiMethodBufferValueSets.ForEach(data =>
                            {
                                data.PcDateTime = this.parsedData.MultiMethodCalibrationData.PcDateTime;
                                data.MeasurementDateTime = this.parsedData.MultiMethodCalibrationData.MeasurementDateTime.AddMilliseconds(bufferMilliSeconds);
                                data.ChildInstrumentDataId = this.parsedData.MultiMethodCalibrationData.InstrumentDataId;
                                data.MeasurementMode = this.parsedData.CurrentMeasurementMode;
                                data.MeasurementType = this.measurementType;
                                data.InstrumentDataId = Guid.NewGuid();
                                bufferMilliSeconds += 3.3333333333333335;
                            });
                        }
                        multiMethodCalibrationDataCollection = this.parsedData.MultiMethodBufferValueSets;

                        // The parent is added after the buffer sets, so it is the last item of the
                        // event's collection.
                        multiMethodCalibrationDataCollection.Add(this.parsedData.MultiMethodCalibrationData);
                        // All buffer sets and the calibration are sent in one event, unlike
                        // SaveDataCollection, which sends them one by one.
                        handler(this, new ParsingCompletedEventArgs(multiMethodCalibrationDataCollection));
                    }
                    else if (this.measurementType == MeasurementTypes.Measurement)
                    {
                        this.parsedData.MultiMethodMeasurementData.PcDateTime = DateTime.Now;
                        this.parsedData.MultiMethodMeasurementData.InstrumentDataId = Guid.NewGuid();

                        // A measurement with stored interval data is sent with those records; a
                        // null GroupId or an unknown group sends it alone.
                        if (this.parsedData.MultiMethodMeasurementData.GroupId != null && this.parsedData.IntervalDataStorage.ContainsKey(this.parsedData.MultiMethodMeasurementData.GroupId))
                        {
                            List<MultiMethodMeasurementData> multiMethodMeasurementDataCollection = this.parsedData.IntervalDataStorage[this.parsedData.MultiMethodMeasurementData.GroupId];

                            if (multiMethodMeasurementDataCollection.Any())
                            {
                                multiMethodMeasurementDataCollection.ForEach(
                                    data =>
                                    {
                                        // Interval records copy the parent's time, mode and type
                                        // and link to the parent's new id.
                                        data.PcDateTime = this.parsedData.MultiMethodMeasurementData.PcDateTime;
                                        data.ChildInstrumentDataId = this.parsedData.MultiMethodMeasurementData.InstrumentDataId;
                                        data.MeasurementMode = this.parsedData.MultiMethodMeasurementData.MeasurementMode;
                                        data.MeasurementType = this.parsedData.MultiMethodMeasurementData.MeasurementType;
                                        data.InstrumentDataId = Guid.NewGuid();
                                    });
                            }

                            // No first entry is removed here, unlike the "Interval" case in
                            // SaveDataCollection.
                            multiMethodMeasurementDataCollection.Add(this.parsedData.MultiMethodMeasurementData);
                            handler(this, new ParsingCompletedEventArgs(multiMethodMeasurementDataCollection));
                        }
                        else
                        {
                            // A single measurement is sent as a one-item array.
                            handler(this, new ParsingCompletedEventArgs(new[] { this.parsedData.MultiMethodMeasurementData }));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// Sets the measurement type and number.
        /// </summary>
        /// <param name="groupid">The groupid.</param>
        private void SetMeasurementTypeAndNumber(string groupid)
        {
            // Group ids without a colon are ignored and leave the previous group id and numbers in
            // place.
            if (groupid.Contains(":"))
            {
                string[] tokens = groupid.Split(':');
                if (tokens.Length >= 2)
                {
                    // Each token has its fixed prefix cut off by length, not checked by content;
                    // for "MeasType2:Measure5" the first token gives "2" and the second "5".
                    var typeToken = tokens[0].ToUpperInvariant().Substring("meastype".Length);
                    // TryParse leaves zero when the rest is not a number, so "MeasTypeX:Measure5"
                    // gives type 0 and number 5.
                    int.TryParse(tokens[1].ToUpperInvariant().Substring("measure".Length), out int measurementNumber);
                    int.TryParse(typeToken, out int measurementTypeNumber);

                    // The full, unsplit group id is kept in both GroupId and OriginalGroupId.
                    this.parsedData.OriginalGroupId = this.parsedData.GroupId = groupid;
                    this.parsedData.MeasurementTypeNumber = measurementTypeNumber;
                    this.parsedData.MeasurementNumber = measurementNumber;
                }
            }
        }

        /// <summary>
        /// Sets the measurement mode.
        /// </summary>
        /// <param name="type">The type.</param>
        private void SetMeasurementMode(Type type)
        {
            // The temperature flag is cleared first so it holds only for a temperature result.
            this.parsedData.IsTemperatureMeasure = false;
            if (type == typeof(ResultPh))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
            }
            else if (type == typeof(ResultCnd))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Conductivity;
            }
            else if (type == typeof(ResultDO))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Do;
            }
            else if (type == typeof(ResultMFCalibrationISE))
            {
                // Calibration result types are mapped to the same mode as their measurement type:
                // ISE and ISFET to pH, CND to conductivity, DO to dissolved oxygen.
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
            }
            else if (type == typeof(ResultMFCalibrationPHISFET))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
            }
            else if (type == typeof(ResultMFCalibrationCND))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Conductivity;
            }
            else if (type == typeof(ResultMFCalibrationDO))
            {
                this.parsedData.CurrentMeasurementMode = MeasurementModes.Do;
            }
            else if (type == typeof(ResultTemperature))
            {
                // A temperature result does not change the mode, which stays as the previous
                // result left it; other unmatched types also leave it unchanged.
                this.parsedData.IsTemperatureMeasure = true;
            }
        }

        /// <summary>
        /// Method to deserialize ResultandMethod object from xml string.
        /// </summary>
        /// <param name="xmlString">The xml string.</param>
        /// <returns>instance of class ResultandMethod.</returns>
        private Telegram DeSerializeResult(string xmlString)
        {
            // Null input gives a null telegram, which Parse treats as nothing to do.
            Telegram resultandmethod = null;

            try
            {
                if (xmlString != null)
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(Telegram));
                    using (StringReader stringRead = new StringReader(xmlString))
                    {
                        // A null resolver stops the reader from loading external resources named
                        // in the XML.
                        XmlReaderSettings settings = new XmlReaderSettings { XmlResolver = null };
                        using (XmlReader reader = XmlReader.Create(stringRead, settings))
                        {
                            // The root must deserialize to Telegram; malformed XML or another root
                            // element ends in InvalidOperationException.
                            resultandmethod = (Telegram)deserializer.Deserialize(reader);
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // The failure is rethrown with the full input XML and the inner message, so the
                // log shows the exact telegram that failed.
                throw new EasyDirectException("An error occurred during deserialization of xml \"" + xmlString + "\". " + (ex.InnerException != null ? ex.InnerException.Message : string.Empty), ex);
            }

            // Returns the telegram, whose Item decides how Parse handles it.
            return resultandmethod;
        }
    }
}
