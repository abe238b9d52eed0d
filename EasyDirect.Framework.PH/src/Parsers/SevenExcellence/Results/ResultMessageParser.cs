/*
 * Dispatches each instrument result message to a type-specific parser, chosen by the runtime type
 * of its payload, and writes everything into one shared MultiMethodParsedData. The constructor
 * builds the dispatch table once. Parse copies unit, slot and group id from the message, then runs
 * the matching entry and ignores payload types that have no entry. Most entries set the current
 * measurement mode or clear IsMeasurementData before handing off, while BCV result types are only
 * queued in StoredResults. ParseBcvRecord later replays that queue bottle by bottle through
 * SetResultType, ParseDoMethod and ParseDoResult, raises FireAddParsedDataToCollection for each
 * finished item, and then resets all bottle state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Enums;
using EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Class for parsing result messages from the instrument
    /// </summary>
    internal class ResultMessageParser
    {
        /// <summary>
        /// Event that will be invoked when receiving an add parsed data to collection action
        /// </summary>
        public event Action FireAddParsedDataToCollection;

        /// <summary>
        /// Dictionary that will hold all the actions taken for each result parser class
        /// </summary>
        private readonly Dictionary<Type, Action<object, string, MultiMethodParsedData>> parseResults;
                
        /// <summary>
        /// Initializes a new instance of the ResultMessageParser class
        /// </summary>
        internal ResultMessageParser()
        {
            // Keys are exact runtime types, so a payload whose type derives from a listed type has
            // no entry and is skipped by Parse. Each entry creates a fresh parser per call, so no
            // parser state carries between messages, and all shared state lives on the
            // MultiMethodParsedData passed in.
            parseResults = new Dictionary<Type, Action<object, string, MultiMethodParsedData>> 
                               {
                                   { 
                                       typeof(DecimalResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // The group id check is case-insensitive through
                                           // ToUpperInvariant. A decimal result whose group id
                                           // contains INCREMENTSLOPE or USERID raises an exception
                                           // instead of being parsed. groupid must be non-null, or
                                           // ToUpperInvariant throws.
                                           if (!groupid.ToUpperInvariant().Contains("INCREMENTSLOPE") && !groupid.ToUpperInvariant().Contains("USERID"))
                                           {
                                               // The as cast cannot yield null here, because the
                                               // table is keyed by the exact type that Parse looked
                                               // up.
                                               DecimalResult decimalResult = result as DecimalResult;
                                               DecimalResultParser decimalResultParser = new DecimalResultParser();
                                               decimalResultParser.Parse(decimalResult, parsedData);  
                                           }
                                           else
                                           {
                                               throw new EasyDirectException("Unable to parse the data, DecimalResult is not valid.");
                                           }
                                       }
                                   },
                                   { 
                                       typeof(IntegerResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // Integer results are rejected only for a USERID group
                                           // id; unlike decimal results, INCREMENTSLOPE is
                                           // allowed.
                                           if (!groupid.ToUpperInvariant().Contains("USERID"))
                                           {
                                               IntegerResult integerResult = result as IntegerResult;
                                               IntegerResultParser integerResultParser = new IntegerResultParser();
                                               integerResultParser.Parse(integerResult, parsedData);                                                                                        
                                           }
                                           else
                                           {
                                               throw new EasyDirectException("Unable to parse the data, IntegerResult is not valid.");
                                           }
                                       }
                                   },
                                   { 
                                       typeof(StringResult), 
                                       (result, groupid, parsedData) => 
                                       {
                                           // The same rule as for integers applies: only a group
                                           // id containing USERID, in any case, raises the
                                           // exception.
                                           if (!groupid.ToUpperInvariant().Contains("USERID"))
                                           {
                                               StringResult stringResult = result as StringResult;
                                               StringResultParser stringResultParser = new StringResultParser();
                                               stringResultParser.Parse(stringResult, parsedData);                                                                                          
                                           }
                                           else
                                           {
                                               throw new EasyDirectException("Unable to parse the data, StringResult is not valid.");
                                           }
                                       }
                                   },
                                   { 
                                       typeof(ResultTemperature), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // The module type comparisons are exact and
                                           // case-sensitive. Both pH/mV and pH/Ion map to pH mode,
                                           // and any other module type leaves
                                           // CurrentMeasurementMode as earlier messages set it.
                                           if (parsedData.MultiMethodMeasurementData.ModuleType == "pH/mV")
                                           {
                                               parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
                                           }
                                           else if (parsedData.MultiMethodMeasurementData.ModuleType == "pH/Ion")
                                           {
                                               parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
                                           }
                                           else if (parsedData.MultiMethodMeasurementData.ModuleType == "Conductivity")
                                           {
                                               parsedData.CurrentMeasurementMode = MeasurementModes.Conductivity;
                                           }
                                           else if (parsedData.MultiMethodMeasurementData.ModuleType == "DO")
                                           {
                                               parsedData.CurrentMeasurementMode = MeasurementModes.Do;
                                           }

                                           // The mode is already chosen when the temperature
                                           // parser runs.
                                           ResultTemperature resultTemperature = result as ResultTemperature;
                                           ResultTemperatureParser resultTemperatureParser = new ResultTemperatureParser();
                                           resultTemperatureParser.Parse(resultTemperature, parsedData);
                                       }
                                   },
                                   { 
                                       typeof(ResultPh), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // The mode is set before parsing so that the pH parser
                                           // sees pH as the current mode.
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Ph;
                                           ResultPh resultPhRecord = result as ResultPh;
                                           ResultPhParser resultPhRecordParser = new ResultPhParser();
                                           resultPhRecordParser.Parse(resultPhRecord, parsedData);
                                       }
                                   },
                                   { 
                                       typeof(ResultCnd), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // Conductivity and DO results force their own mode
                                           // whatever ModuleType says, unlike temperature, which
                                           // derives the mode from it.
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Conductivity;
                                           ResultCnd resultCndRecord = result as ResultCnd;
                                           ResultCndParser resultCndRecordParser = new ResultCndParser();
                                           resultCndRecordParser.Parse(resultCndRecord, parsedData);
                                       }
                                   },
                                   { 
                                       typeof(ResultDO), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Do;                                          
                                           ResultDO resultDoRecord = result as ResultDO;
                                           ResultDoParser resultDoRecordParser = new ResultDoParser();
                                           resultDoRecordParser.Parse(resultDoRecord, parsedData);
                                       }
                                   },
                                   { 
                                       typeof(ResultMFCalculation), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // Neither the mode nor IsMeasurementData changes here.
                                           // The calculation parser fills the next calculation
                                           // slot on the shared data.
                                           ResultMFCalculation resultMFCalculation = result as ResultMFCalculation;
                                           ResultMFCalculationParser resultMFCalculationParser = new ResultMFCalculationParser();
                                           resultMFCalculationParser.Parse(resultMFCalculation, parsedData);
                                       }
                                   },
                                   { 
                                       typeof(ResultAdjustmentParameter[]), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // The data is marked as non-measurement before parsing,
                                           // so the flag is already cleared when the parser and
                                           // any event handler read it.
                                           parsedData.IsMeasurementData = false;
                                           ResultAdjustmentParameter[] resultMFResultAdjustmentParameter = result as ResultAdjustmentParameter[];
                                           ResultAdjustmentParameterParser resultAdjustmentParameterParser = new ResultAdjustmentParameterParser();
                                           resultAdjustmentParameterParser.Parse(resultMFResultAdjustmentParameter, parsedData);
                                           // IsSensorTest is read after the parser runs, so a
                                           // value the parser sets is already visible. Only then
                                           // is the item pushed to the collection, and with no
                                           // subscribers nothing is raised.
                                           if (parsedData.IsSensorTest)
                                           {
                                               if (FireAddParsedDataToCollection != null)
                                               {
                                                   FireAddParsedDataToCollection();
                                               }
                                           }
                                       }
                                   },
                                    { 
                                       typeof(ResultAdjustmentParameters), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.IsMeasurementData = false;
                                           ResultAdjustmentParameters resultAdjustmentParameters = result as ResultAdjustmentParameters;
                                           if (resultAdjustmentParameters != null)
                                           {
                                               // This is the wrapper form of the adjustment array.
                                               // Its elements are cast to
                                               // ResultAdjustmentParameter, so an element of
                                               // another type makes Cast throw
                                               // InvalidCastException.
                                               var resultMFResultAdjustmentParameter = resultAdjustmentParameters.ArrayOfResultAdjustmentParameter.Cast<ResultAdjustmentParameter>().ToArray();
                                               if (resultMFResultAdjustmentParameter != null)
                                               {
                                                   ResultAdjustmentParameterParser resultAdjustmentParameterParser = new ResultAdjustmentParameterParser();
                                                   resultAdjustmentParameterParser.Parse(resultMFResultAdjustmentParameter, parsedData);
                                               }
                                               if (parsedData.IsSensorTest)
                                               {
                                                   if (FireAddParsedDataToCollection != null)
                                                   {
                                                       FireAddParsedDataToCollection();
                                                   }
                                               }
                                           }
                                       }
                                   },
                                   { 
                                       typeof(ResultMFCalibrationISE), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // ISE and pH ISFET calibrations both count as pH-mode,
                                           // non-measurement data.
                                           parsedData.IsMeasurementData = false;
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Ph;                                           
                                           ResultMFCalibrationISE resultMFCalibrationISE = result as ResultMFCalibrationISE;
                                           ResultMfCalibrationIseParser resultMfCalibrationIseParser = new ResultMfCalibrationIseParser();
                                           resultMfCalibrationIseParser.Parse(resultMFCalibrationISE, parsedData);                                        
                                       }
                                   },
                                   { 
                                       typeof(ResultMFCalibrationPHISFET), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.IsMeasurementData = false;
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Ph;                                           
                                           ResultMFCalibrationPHISFET resultMFCalibrationPHISFET = result as ResultMFCalibrationPHISFET;
                                           ResultMfCalibrationPhisfetParser resultMfCalibrationPhisfetParser = new ResultMfCalibrationPhisfetParser();
                                           resultMfCalibrationPhisfetParser.Parse(resultMFCalibrationPHISFET, parsedData);                                             
                                       }
                                   },
                                   { 
                                       typeof(ResultMFCalibrationCND), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Conductivity;
                                           ResultMFCalibrationCND resultMFCalibrationCND = result as ResultMFCalibrationCND;
                                           ResultMfCalibrationCndParser resultMfCalibrationCndParser = new ResultMfCalibrationCndParser();
                                           resultMfCalibrationCndParser.Parse(resultMFCalibrationCND, parsedData);                                          
                                       }
                                   },
                                   { 
                                       typeof(ResultMFCalibrationDO), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.IsMeasurementData = false;
                                           parsedData.CurrentMeasurementMode = MeasurementModes.Do;
                                           ResultMFCalibrationDO resultMFCalibrationDO = result as ResultMFCalibrationDO;
                                           ResultMfCalibrationDoParser resultMfCalibrationDoParser = new ResultMfCalibrationDoParser();
                                           resultMfCalibrationDoParser.Parse(resultMFCalibrationDO, parsedData);                                          
                                       }
                                   },
                                   { 
                                       typeof(BCVSampleResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           // BCV results are not parsed on arrival. Each one is
                                           // queued with its group id and type, in arrival order,
                                           // so that ParseBcvRecord can replay it later against
                                           // the method.
                                           parsedData.StoredResults.Add(new ResultStorage { GroupId = groupid, ObjectType = typeof(BCVSampleResult), ResultMessageStorage = result });
                                       }
                                   },
                                   { 
                                       typeof(BCVBlankResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.StoredResults.Add(new ResultStorage { GroupId = groupid, ObjectType = typeof(BCVBlankResult), ResultMessageStorage = result });
                                       }
                                   },
                                   { 
                                       typeof(BCVStandardResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.StoredResults.Add(new ResultStorage { GroupId = groupid, ObjectType = typeof(BCVStandardResult), ResultMessageStorage = result });
                                       }
                                   },
                                   { 
                                       typeof(BCVSeedResult), 
                                       (result, groupid, parsedData) =>
                                       {
                                           parsedData.StoredResults.Add(new ResultStorage { GroupId = groupid, ObjectType = typeof(BCVSeedResult), ResultMessageStorage = result });
                                       }
                                   }
                               };
        }

        /// <summary>
        /// Parse the results based on the object type
        /// </summary>
        /// <param name="resultMessage">Contains the result from the instrument</param>
        /// <param name="parsedData">Parsed data from the method files</param>
        internal void Parse(ResultMessage resultMessage, MultiMethodParsedData parsedData)
        {
            // These fields are copied before any type check, so they are updated even when the
            // payload is missing or of an unhandled type.
            parsedData.DecimalUnitString = resultMessage.unitstring;
            parsedData.SlotId = resultMessage.slotid;
            parsedData.OriginalGroupId = parsedData.GroupId = resultMessage.groupid;
            // ResultType is null when the message has no result or no payload. Otherwise it is the
            // payload's runtime type, the same key used for dispatch below.
            parsedData.ResultType = resultMessage.result != null && resultMessage.result.Item != null ? resultMessage.result.Item.GetType() : null;

            if (resultMessage.result != null)
            {
                if (resultMessage.result.Item != null)
                {
                    Type objectType = resultMessage.result.Item.GetType();

                    // A payload type without an entry is ignored with no error, and so is an entry
                    // whose action is null.
                    if (this.parseResults.ContainsKey(objectType))
                    {
                        if (this.parseResults[objectType] != null)
                        {
                            // The raw group id from the message is passed on, and the BCV entries
                            // store it unchanged.
                            this.parseResults[objectType](resultMessage.result.Item, resultMessage.groupid, parsedData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parse Oxy Bod Bcv Record
        /// </summary>
        /// <param name="parseMethod">Parser</param>
        /// <param name="copyOfMethod">Copy of method</param>
        /// <param name="parsedData">Parsed Data</param>
        internal void ParseBcvRecord(MethodParser parseMethod, method copyOfMethod, MultiMethodParsedData parsedData)
        {
            // With an empty queue nothing happens, and the state reset at the end is skipped too.
            if (parsedData.StoredResults.Count > 0)
            {
                foreach (ResultStorage resultStore in parsedData.StoredResults)
                {
                    ResultStorage previousResultStore = resultStore;
                    // Each stored result starts again from the base series at bottle 0.
                    parsedData.IsBaseResult = true;
                    parsedData.IsFollowResult = false;
                    parsedData.CurrentBottle = 0;
                    parsedData.PreviousBottle = 0;
                    int bottleLimitNumber = 0;
                    // Example, assuming each ParseDoMethod call advances CurrentBottle by one,
                    // with two base and three follow bottles. Bottles 1 and 2 emit base items, and
                    // the switch after bottle 2 resets the counter. Bottles 1 to 3 then emit
                    // follow items, five items in all.
                    do
                    {
                        // CanPrintData is reset on every pass. ParseDoResult clears it for stored
                        // DO results and unknown types, which ends the loop after that pass
                        // without raising the event.
                        parsedData.CanPrintData = true;
                        parsedData.BResult = false;

                        // The order matters. BcvResultType is set first, the method is re-parsed
                        // for the next bottle, and the stored result is parsed last so that it
                        // fills the data for that bottle.
                        this.SetResultType(resultStore, parsedData);
                        this.ParseDoMethod(copyOfMethod, parseMethod, parsedData);
                        this.ParseDoResult(resultStore, parsedData);

                        // The event is raised once per pass that has output. The next pass
                        // overwrites the same MultiMethodParsedData fields.
                        if (parsedData.CanPrintData)
                        {
                            if (FireAddParsedDataToCollection != null)
                            {
                                FireAddParsedDataToCollection();
                            }

                            // After the last base bottle, when follow bottles exist, the series
                            // switches to follow and both bottle counters restart at 0.
                            if (parsedData.IsFollowAvailable &&
                                parsedData.IsBaseResult &&
                                !parsedData.IsFollowResult &&
                                parsedData.CurrentBottle == parsedData.NumberofBaseBottles)
                            {
                                parsedData.IsFollowResult = true;
                                parsedData.PreviousBottle = 0;
                                parsedData.CurrentBottle = 0;
                            }
                        }

                        // The limit is read after the possible switch, so it becomes the follow
                        // bottle count as soon as the switch happens. The loop also stops once
                        // CanPrintData is false.
                        bottleLimitNumber = parsedData.IsFollowResult ? parsedData.NumberofFollowBottles : parsedData.NumberofBaseBottles;

                    } while (parsedData.CurrentBottle < bottleLimitNumber && parsedData.CanPrintData);

                    if (previousResultStore != null)
                    {
                        if (previousResultStore.ObjectType != resultStore.ObjectType
                            && parsedData.IsFollowResult
                            && parsedData.CurrentBottle >= bottleLimitNumber
                            && previousResultStore.ObjectType == typeof(ResultDO))
                        {
                            parsedData.BResult = true;
                            this.ParseDoMethod(copyOfMethod, parseMethod, parsedData);
                            this.ParseDoResult(resultStore, parsedData);
                            if (FireAddParsedDataToCollection != null)
                            {
                                FireAddParsedDataToCollection();
                            }
                        }
                    }
                }

                // Every BCV and BOD flag and counter is cleared and the queue emptied, so the next
                // batch of stored results starts from zeroed counters and an empty queue.
                parsedData.IsBodResult = false;
                parsedData.IsBcvResult = false;
                parsedData.CanPrintData = false;
                parsedData.IsBaseResult = false;
                parsedData.IsFollowResult = false;
                parsedData.IsFollowAvailable = false;
                parsedData.NumberofBaseBottles = 0;
                parsedData.CurrentBottle = 0;
                parsedData.PreviousBottle = 0;
                parsedData.NumberofFollowBottles = 0;
                parsedData.StoredResults.Clear();
            }
        }

        /// <summary>
        /// Parse Do For Bcv and Bod
        /// </summary>
        /// <param name="resultMethod">Result Method</param>
        /// <param name="parseMethod">Parser</param>
        /// <param name="parsedData">Parsed Data</param>
        internal void ParseDoMethod(method resultMethod, MethodParser parseMethod, MultiMethodParsedData parsedData)
        {
            // Walks the method's mf entries in order and counts only BCV configuration and BOD
            // sample records as bottles.
            for (int i = 0; i < resultMethod.mf.Length; i++)
            {
                // Type names are compared ordinally, so case must match exactly.
                if ((resultMethod.mf[i].type).Equals("MFConfigurationBCVRecord", StringComparison.Ordinal) ||
                    (resultMethod.mf[i].type).Equals("MFSampleBODRecord", StringComparison.Ordinal))
                {
                    // CurrentBottle is raised before the method is parsed, so the method parser
                    // sees the number of the bottle being produced.
                    parsedData.CurrentBottle++;

                    // The whole method is parsed again, not just this entry.
                    parseMethod.Parse(resultMethod, parsedData);

                    // The method returns at the first matching entry that leaves CurrentBottle
                    // above PreviousBottle, and records that bottle. If Parse leaves the counters
                    // alone, starting from 0 and 0 the first match gives 1, and PreviousBottle
                    // becomes 1. With no matching entry, CurrentBottle is unchanged.
                    if (parsedData.CurrentBottle > parsedData.PreviousBottle)
                    {
                        parsedData.PreviousBottle = parsedData.CurrentBottle;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Parse Do result for BCV
        /// </summary>
        /// <param name="resultStore">Result Store</param>
        /// <param name="parsedData">Parsed Data</param>
        internal void ParseDoResult(ResultStorage resultStore, MultiMethodParsedData parsedData)
        {
            // Branches on the stored type, not on the object's runtime type, and hands each BCV
            // type to a fresh type-specific parser.
            if (resultStore.ObjectType == typeof(BCVBlankResult))
            {
                BCVBlankResult bcvBlankResult = resultStore.ResultMessageStorage as BCVBlankResult;
                BcvBlankResultParser bcvBlankResultParser = new BcvBlankResultParser();
                bcvBlankResultParser.Parse(bcvBlankResult, parsedData);
            }
            else if (resultStore.ObjectType == typeof(BCVSampleResult))
            {
                BCVSampleResult bcvSampleResult = resultStore.ResultMessageStorage as BCVSampleResult;
                BcvSampleResultParser bCVSampleResultParser = new BcvSampleResultParser();
                bCVSampleResultParser.Parse(bcvSampleResult, parsedData);
            }
            else if (resultStore.ObjectType == typeof(BCVSeedResult))
            {
                BCVSeedResult bcvSeedResult = resultStore.ResultMessageStorage as BCVSeedResult;
                BcvSeedResultParser bcvSeedResultParser = new BcvSeedResultParser();
                bcvSeedResultParser.Parse(bcvSeedResult, parsedData);
            }
            else if (resultStore.ObjectType == typeof(BCVStandardResult))
            {
                BCVStandardResult bcvStandardResult = resultStore.ResultMessageStorage as BCVStandardResult;
                BcvStandardResultParser bcvStandardResultParser = new BcvStandardResultParser();
                bcvStandardResultParser.Parse(bcvStandardResult, parsedData);
            }
            else if (resultStore.ObjectType == typeof(ResultDO))
            {
                ResultDO resultDO = resultStore.ResultMessageStorage as ResultDO;
                // A stored DO result only supplies the pressure and temperature units. It never
                // emits an item itself, because CanPrintData is cleared.
                parsedData.BarometricPressureUnit = GetUnit.CommonUnit(resultDO.pressureUnit);
                parsedData.TemperatureUnit = GetUnit.CommonUnit(resultDO.temperatureUnit);
                parsedData.CanPrintData = false;
            }
            else
            {
                // Any other stored type also blocks output for this pass.
                parsedData.CanPrintData = false;
            }
        }

        /// <summary>
        /// Set Result Type
        /// </summary>
        /// <param name="resultStore">Result Store</param>
        /// <param name="parsedData">Parsed Data</param>
        internal void SetResultType(ResultStorage resultStore, MultiMethodParsedData parsedData)
        {
            // Codes 0 to 3 stand for blank, seed, standard and sample. Any other type leaves
            // BcvResultType as it was, including a value set for a previous stored result.
            if (resultStore.ObjectType == typeof(BCVBlankResult))
            {
                parsedData.BcvResultType = "0";
            }
            else if (resultStore.ObjectType == typeof(BCVSeedResult))
            {
                parsedData.BcvResultType = "1";
            }
            else if (resultStore.ObjectType == typeof(BCVStandardResult))
            {
                parsedData.BcvResultType = "2";
            }
            else if (resultStore.ObjectType == typeof(BCVSampleResult))
            {
                parsedData.BcvResultType = "3";
            }
        }
    }
}
