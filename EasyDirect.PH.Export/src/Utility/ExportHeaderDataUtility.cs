/*
 * Builds, for a given pH-family instrument, measurement mode and record type, a dictionary that
 * pairs each exportable field key with its localized column header text. The constructor fills a
 * two-level lookup: first by instrument, then by a (mode, type) tuple, with private factory
 * methods as the leaves. GetHeaderFieldMap walks both levels and invokes the factory, so every
 * call builds a new dictionary and reads the header strings from the shared localization resources
 * at that moment. Several mode and type pairs point to the same factory and so export identical
 * headers. A combination that is not registered, or a failure while building, reaches the caller
 * as an EasyDirectException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.UI.CyreNia.Localization;
using EasyDirect.Common.Exceptions;

namespace EasyDirect.PH.Export.Utility
{
    /// <summary>
    /// Apart from the shared localization reference, an instance holds only the lookup table built
    /// in its constructor, so one instance can serve any number of GetHeaderFieldMap calls. The
    /// table registers 44 delegates over seven instruments: 4 for FiveEasy, 2 for Pro2Go, 8 for
    /// Seven2GoPro, 6 for SevenCompact, 4 for SevenCompactDuo, 9 for SevenExcellence and 11 for
    /// SevenDirect. These delegates point to 33 distinct factory methods.
    /// </summary>
    public class ExportHeaderDataUtility
    {
        /// <summary>
        /// Assigned once, when the class is first initialised, and shared by every instance. The
        /// factories read Resources through it only when they run, not at construction. The header
        /// text returned therefore reflects whatever Resources holds at the moment
        /// GetHeaderFieldMap is called. A later change to what LocalizationService.Instance returns
        /// would not reach this field, because a static readonly field is set only once.
        /// </summary>
        private static readonly LocalizationService LocalizationServiceInstance = LocalizationService.Instance;

        /// <summary>
        /// Two-level table. The outer key picks the instrument, the inner key is a (mode, type)
        /// tuple, and the value is a parameterless factory that returns a fresh header map. The
        /// tuple puts the mode first, the reverse of GetHeaderFieldMap's parameter order, so every
        /// lookup must build it as (mode, type). The field is readonly only as a reference; its
        /// contents are filled in the constructor and are not changed afterwards by any code in
        /// this class.
        /// </summary>
        private readonly Dictionary<PhInstrumentType, Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>> fieldHeaderCollectionDictionary;
        /// <summary>
        /// Registers every supported combination up front, and nothing else adds entries, so a
        /// combination left out here can never be exported. Each method-group conversion binds its
        /// factory to this instance, although none of the factories reads instance state. All
        /// entries are assigned through the indexer. Registering the same instrument or the same
        /// tuple twice would therefore keep the last assignment silently instead of throwing.
        /// </summary>
        public ExportHeaderDataUtility()
        {
            // Starts empty, and each following block assigns one instrument's inner table. An
            // instrument value that never gets a block here fails the outer lookup in
            // GetHeaderFieldMap with a KeyNotFoundException, which is then rewrapped.
            fieldHeaderCollectionDictionary = new Dictionary<PhInstrumentType, Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>>();

            // FiveEasy supports only pH and conductivity, each with its own measurement and its
            // own calibration map, four entries in all. Its maps are among the shortest in the
            // class and carry no sensor, sample or user columns. A request such as (FiveEasy,
            // Calibration, PhIon) finds the instrument but misses the tuple.
            fieldHeaderCollectionDictionary[PhInstrumentType.FiveEasy] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetFiveEasyPhMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetFiveEasyCondMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetFiveEasyPhCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetFiveEasyCondCalibFieldMap
            };

            // Pro2Go registers pH only, two entries. A conductivity or dissolved-oxygen request
            // for this instrument, for example (Pro2Go, Measurement, Conductivity), finds the
            // instrument, misses the tuple and ends in the wrapped exception.
            fieldHeaderCollectionDictionary[PhInstrumentType.Pro2Go] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetPro2GoPhMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetPro2GoPhCalibFieldMap
            };

            // Seven2GoPro covers four modes for both record types, eight entries. Ph and PhIon
            // share one measurement factory and one calibration factory, so a PhIon export gets
            // exactly the pH column set. The shared measurement map carries an IonType column,
            // which a Ph export therefore also gets. Conductivity and Do each have their own pair
            // of factories.
            fieldHeaderCollectionDictionary[PhInstrumentType.Seven2GoPro] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetSeven2GoPhMeasFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Measurement)] = GetSeven2GoPhMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetSeven2GoCondMeasFieldMap,
                [(MeasurementModes.Do, MeasurementTypes.Measurement)] = GetSeven2GoDoMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetSeven2GoPhCalibFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Calibration)] = GetSeven2GoPhCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetSeven2GoCondCalibFieldMap,
                [(MeasurementModes.Do, MeasurementTypes.Calibration)] = GetSeven2GoDoCalibFieldMap
            };

            // SevenCompact gives PhIon its own factories instead of reusing the pH ones: six
            // entries across pH, conductivity and PhIon. The PhIon calibration map differs from
            // the pH one: it uses a different resource for BufferStandardValue and adds
            // BufferStandardUnit and IonType. The PhIon measurement map, by contrast, has the same
            // keys and resources as the pH measurement map.
            fieldHeaderCollectionDictionary[PhInstrumentType.SevenCompact] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetSevenCompactPhMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetSevenCompactCondMeasFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Measurement)] = GetSevenCompactPhIonMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetSevenCompactPhCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetSevenCompactCondCalibFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Calibration)] = GetSevenCompactPhIonCalibFieldMap
            };

            // SevenCompactDuo mirrors SevenCompact without PhIon, four entries. Its four maps
            // contain the same keys and resources as the matching SevenCompact pH and conductivity
            // maps. They are separate methods, though, so an edit to one set is not reflected in
            // the other.
            fieldHeaderCollectionDictionary[PhInstrumentType.SevenCompactDuo] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetSevenCompactDuoPhMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetSevenCompactDuoCondMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetSevenCompactDuoPhCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetSevenCompactDuoCondCalibFieldMap
            };

            // SevenExcellence registers nine entries. Ph and PhIon resolve to the same pair of
            // PhIon factories, so a plain pH export also gets the ion, volume and concentration
            // columns. Bod exists only as a measurement, so (SevenExcellence, Calibration, Bod)
            // has no entry and ends in the wrapped exception. There is no Redox or Verification
            // entry for this instrument.
            fieldHeaderCollectionDictionary[PhInstrumentType.SevenExcellence] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetSevenExcellencePhIonMeasFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Measurement)] = GetSevenExcellencePhIonMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetSevenExcellenceCondMeasFieldMap,
                [(MeasurementModes.Do, MeasurementTypes.Measurement)] = GetSevenExcellenceDoMeasFieldMap,
                [(MeasurementModes.Bod, MeasurementTypes.Measurement)] = GetSevenExcellenceBodMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetSevenExcellencePhIonCalibFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Calibration)] = GetSevenExcellencePhIonCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetSevenExcellenceCondCalibFieldMap,
                [(MeasurementModes.Do, MeasurementTypes.Calibration)] = GetSevenExcellenceDoCalibFieldMap
            };
            // Direct is the only instrument with Verification entries, and all four of its modes
            // share one verification map. Redox has single and verification entries but no
            // calibration, so a Redox calibration is rejected. Redox readings use the pH reading map.
            fieldHeaderCollectionDictionary[PhInstrumentType.SevenDirect] =
            new Dictionary<ValueTuple<MeasurementModes, MeasurementTypes>, Func<Dictionary<string, string>>>()
            {
                [(MeasurementModes.Ph, MeasurementTypes.Measurement)] = GetSevenDirectPhMeasFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Measurement)] = GetSevenDirectPhMeasFieldMap,
                [(MeasurementModes.Redox, MeasurementTypes.Measurement)] = GetSevenDirectPhMeasFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Measurement)] = GetSevenDirectCondMeasFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Calibration)] = GetSevenDirectPhCalibFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Calibration)] = GetSevenDirectPhCalibFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Calibration)] = GetSevenDirectCondCalibFieldMap,
                [(MeasurementModes.Ph, MeasurementTypes.Verification)] = GetSevenDirectVerificationFieldMap,
                [(MeasurementModes.PhIon, MeasurementTypes.Verification)] = GetSevenDirectVerificationFieldMap,
                [(MeasurementModes.Redox, MeasurementTypes.Verification)] = GetSevenDirectVerificationFieldMap,
                [(MeasurementModes.Conductivity, MeasurementTypes.Verification)] = GetSevenDirectVerificationFieldMap
            };
        }

        /// <summary>
        /// Gets the field map for exporting the measurement data.
        /// </summary>
        /// <param name="instrumentType">The instrument type.</param>
        /// <param name="measurementTypes">The measurement types.</param>
        /// <param name="measurementModes">The measurement modes.</param>
        /// <returns>Field map for exporting the measurement data.</returns>
        public Dictionary<string, string> GetHeaderFieldMap(PhInstrumentType instrumentType, MeasurementTypes measurementTypes, MeasurementModes measurementModes)
        {
            // The try block covers both dictionary lookups and the factory call. A missing
            // instrument, a missing (mode, type) pair and any exception raised while the factory
            // reads the localized resources all end in the same exception type with the same
            // message.
            try
            {
                // Builds the inner key as (mode, type) from the two parameters, which arrive in
                // the opposite order. Trace: (SevenDirect, Measurement, Redox) finds the
                // SevenDirect table, then the (Redox, Measurement) entry, and invokes
                // GetSevenDirectPhMeasFieldMap, which returns its 25 entries. The call happens on
                // every request, so callers may alter the returned dictionary without affecting
                // later results.
                return fieldHeaderCollectionDictionary[instrumentType][(measurementModes, measurementTypes)]();
            }
            catch (Exception ex)
            {
                // Replaces the caught exception with an EasyDirectException that carries a fixed
                // message and receives the original exception in its constructor. Callers see one
                // exception type whether the instrument, the pairing or the factory failed. The
                // message does not name the requested combination, so the exception passed along
                // is the only thing that tells the cases apart.
                throw new EasyDirectException("Invalid instrument and measurement type.", ex);
            }
        }

        /// <summary>
        /// Gets field map of Excellence Dissolved Oxygen Calibration Data.
        /// </summary>
        /// <returns>Field map of Excellence Dissolved Oxygen Calibration Data.</returns>
        private Dictionary<string, string> GetSevenExcellenceDoCalibFieldMap()
        {
            // Used only for (SevenExcellence, Calibration, Do), with 23 entries. Its buffer
            // standard pair uses resources 0071 and 0072, the same ones the conductivity
            // calibrations use. It is the only Excellence calibration map with barometric columns,
            // and the only map in the class with an OffsetUnit key. Its barometric unit key is
            // BarometricPressureUnit, while the Excellence measurement maps use BarometricUnit. A
            // caller matching keys must therefore use the spelling of the map it received.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0071,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0102,
                ["TemperatureSensor"] = LocalizationServiceInstance.Resources.Resource0099,
                ["BarometricPressure"] = LocalizationServiceInstance.Resources.Resource0068,
                ["BarometricPressureUnit"] = LocalizationServiceInstance.Resources.Resource0070,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0286,
                ["OffsetUnit"] = LocalizationServiceInstance.Resources.Resource0079,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["BarometricCompensation"] = LocalizationServiceInstance.Resources.Resource0069,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Gets field map of Excellence Conductivity Calibration Data.
        /// </summary>
        /// <returns>Field map of Excellence Conductivity Calibration Data.</returns>
        private Dictionary<string, string> GetSevenExcellenceCondCalibFieldMap()
        {
            // Used only for (SevenExcellence, Calibration, Conductivity), with 18 entries. The
            // other conductivity calibrations key the standard as Standard and StandardUnit, but
            // this map keys the same two resources as BufferStandardValue and BufferStandardUnit.
            // It also stores the cell constant under CellConstanstResultmV with resource 0081, the
            // key that the pH calibrations pair with resource 0057. The index-initializer form
            // used in every map calls the setter, so a repeated key would silently replace its
            // earlier value instead of throwing as Add would.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0071,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0102,
                ["TemperatureSensor"] = LocalizationServiceInstance.Resources.Resource0099,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0081,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Gets field map of Excellence Ion Calibration Data.
        /// </summary>
        /// <returns>Field map of Excellence Ion Calibration Data.</returns>
        private Dictionary<string, string> GetSevenExcellencePhIonCalibFieldMap()
        {
            // Registered for both Ph and PhIon calibrations on SevenExcellence, with 25 entries.
            // Beyond the usual pH calibration columns it adds ActualBufferStandardValue, IonType
            // and IonCharge, plus ModuleType and ModuleSerialNumber. It has no TemperatureSensor
            // column, unlike the Excellence DO and conductivity calibrations. Its
            // TemperatureCaptureMode uses 0102, as those two do.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0077,
                ["ActualBufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0309,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0102,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0029,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080,
                ["IonCharge"] = LocalizationServiceInstance.Resources.Resource0115,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Gets field map of Excellence BOD Measurement Data.
        /// </summary>
        /// <returns>Field map of Excellence BOD Measurement Data.</returns>
        private Dictionary<string, string> GetSevenExcellenceBodMeasFieldMap()
        {
            // Used only for (SevenExcellence, Measurement, Bod), with 27 entries. It is the one
            // Excellence map without ModuleType, ModuleSerialNumber, calculation or limit columns.
            // Its TemperatureCaptureMode header uses 0055, like the other measurement maps, rather
            // than the 0102 used by all three Excellence calibration maps. SampleVolume reuses
            // resource 0109, the same one the PhIon measurement map shows for that key.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["CheckValueId"] = LocalizationServiceInstance.Resources.Resource0124,
                ["SampleType"] = LocalizationServiceInstance.Resources.Resource0126,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["BottleId"] = LocalizationServiceInstance.Resources.Resource0125,
                ["SeedVolume"] = LocalizationServiceInstance.Resources.Resource0127,
                ["SampleVolume"] = LocalizationServiceInstance.Resources.Resource0109,
                ["UnitVolume"] = LocalizationServiceInstance.Resources.Resource0128,
                ["ElapsedDays"] = LocalizationServiceInstance.Resources.Resource0129,
                ["DissolvedOxygen"] = LocalizationServiceInstance.Resources.Resource0130,
                ["BodUnit"] = LocalizationServiceInstance.Resources.Resource0133,
                ["O2Depletion"] = LocalizationServiceInstance.Resources.Resource0131,
                ["BodValue"] = LocalizationServiceInstance.Resources.Resource0308,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["StandardDeviation"] = LocalizationServiceInstance.Resources.Resource0132,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["BarometricPressure"] = LocalizationServiceInstance.Resources.Resource0068,
                ["BarometricUnit"] = LocalizationServiceInstance.Resources.Resource0070,
                ["Salinity"] = LocalizationServiceInstance.Resources.Resource0089,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122
            };
        }

        /// <summary>
        /// Gets field map of Excellence Dissolved Oxygen Measurement Data.
        /// </summary>
        /// <returns>Field map of Excellence Dissolved Oxygen Measurement Data.</returns>
        private Dictionary<string, string> GetSevenExcellenceDoMeasFieldMap()
        {
            // Used only for (SevenExcellence, Measurement, Do), with 59 entries; 32 of them are
            // Calculation1 to Calculation10 plus the unnumbered and ten numbered Upper and Lower
            // limit keys. The calculation headers come from two resource runs: 0117 to 0121 for 1
            // to 5, and 0293 to 0297 for 6 to 10. The limits follow the same split. For example,
            // UpperLimit3 is 0143 and LowerLimit3 is 0144, while UpperLimit8 is 0302 and
            // LowerLimit8 is 0303.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultLimit"] = LocalizationServiceInstance.Resources.Resource0313,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["TemperatureSensor"] = LocalizationServiceInstance.Resources.Resource0099,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["IntervalTime"] = LocalizationServiceInstance.Resources.Resource0112,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["BarometricPressure"] = LocalizationServiceInstance.Resources.Resource0068,
                ["BarometricUnit"] = LocalizationServiceInstance.Resources.Resource0070,
                ["BarometricCompensation"] = LocalizationServiceInstance.Resources.Resource0069,
                ["Salinity"] = LocalizationServiceInstance.Resources.Resource0089,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["SampleComment"] = LocalizationServiceInstance.Resources.Resource0291,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["Calculation1"] = LocalizationServiceInstance.Resources.Resource0117,
                ["Calculation2"] = LocalizationServiceInstance.Resources.Resource0118,
                ["Calculation3"] = LocalizationServiceInstance.Resources.Resource0119,
                ["Calculation4"] = LocalizationServiceInstance.Resources.Resource0120,
                ["Calculation5"] = LocalizationServiceInstance.Resources.Resource0121,
                ["Calculation6"] = LocalizationServiceInstance.Resources.Resource0293,
                ["Calculation7"] = LocalizationServiceInstance.Resources.Resource0294,
                ["Calculation8"] = LocalizationServiceInstance.Resources.Resource0295,
                ["Calculation9"] = LocalizationServiceInstance.Resources.Resource0296,
                ["Calculation10"] = LocalizationServiceInstance.Resources.Resource0297,
                ["ResultLimitStatus"] = LocalizationServiceInstance.Resources.Resource0134,
                ["UpperLimit"] = LocalizationServiceInstance.Resources.Resource0105,
                ["LowerLimit"] = LocalizationServiceInstance.Resources.Resource0106,
                ["UpperLimit1"] = LocalizationServiceInstance.Resources.Resource0139,
                ["LowerLimit1"] = LocalizationServiceInstance.Resources.Resource0140,
                ["UpperLimit2"] = LocalizationServiceInstance.Resources.Resource0141,
                ["LowerLimit2"] = LocalizationServiceInstance.Resources.Resource0142,
                ["UpperLimit3"] = LocalizationServiceInstance.Resources.Resource0143,
                ["LowerLimit3"] = LocalizationServiceInstance.Resources.Resource0144,
                ["UpperLimit4"] = LocalizationServiceInstance.Resources.Resource0145,
                ["LowerLimit4"] = LocalizationServiceInstance.Resources.Resource0146,
                ["UpperLimit5"] = LocalizationServiceInstance.Resources.Resource0147,
                ["LowerLimit5"] = LocalizationServiceInstance.Resources.Resource0148,
                ["UpperLimit6"] = LocalizationServiceInstance.Resources.Resource0298,
                ["LowerLimit6"] = LocalizationServiceInstance.Resources.Resource0299,
                ["UpperLimit7"] = LocalizationServiceInstance.Resources.Resource0300,
                ["LowerLimit7"] = LocalizationServiceInstance.Resources.Resource0301,
                ["UpperLimit8"] = LocalizationServiceInstance.Resources.Resource0302,
                ["LowerLimit8"] = LocalizationServiceInstance.Resources.Resource0303,
                ["UpperLimit9"] = LocalizationServiceInstance.Resources.Resource0304,
                ["LowerLimit9"] = LocalizationServiceInstance.Resources.Resource0305,
                ["UpperLimit10"] = LocalizationServiceInstance.Resources.Resource0306,
                ["LowerLimit10"] = LocalizationServiceInstance.Resources.Resource0307,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Gets field map of Excellence Conductivity Measurement Data.
        /// </summary>
        /// <returns>Field map of Excellence Conductivity Measurement Data.</returns>
        private Dictionary<string, string> GetSevenExcellenceCondMeasFieldMap()
        {
            // Used only for (SevenExcellence, Measurement, Conductivity), with 61 entries. It
            // shares the calculation and limit block with the DO and PhIon measurement maps, but
            // places ResultLimitStatus near the top instead of after Calculation10. Dictionary
            // does not document an enumeration order, so these initializers do not guarantee
            // column order to a caller that enumerates the map. The conductivity-specific columns
            // are the temperature correction set, UsedCellConstant and TdsFactor.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultLimit"] = LocalizationServiceInstance.Resources.Resource0313,
                ["ResultLimitStatus"] = LocalizationServiceInstance.Resources.Resource0134,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureSensor"] = LocalizationServiceInstance.Resources.Resource0099,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0066,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["TemperatureCorrectionFactor"] = LocalizationServiceInstance.Resources.Resource0310,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["IntervalTime"] = LocalizationServiceInstance.Resources.Resource0112,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["UsedCellConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["SampleComment"] = LocalizationServiceInstance.Resources.Resource0291,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["Calculation1"] = LocalizationServiceInstance.Resources.Resource0117,
                ["Calculation2"] = LocalizationServiceInstance.Resources.Resource0118,
                ["Calculation3"] = LocalizationServiceInstance.Resources.Resource0119,
                ["Calculation4"] = LocalizationServiceInstance.Resources.Resource0120,
                ["Calculation5"] = LocalizationServiceInstance.Resources.Resource0121,
                ["Calculation6"] = LocalizationServiceInstance.Resources.Resource0293,
                ["Calculation7"] = LocalizationServiceInstance.Resources.Resource0294,
                ["Calculation8"] = LocalizationServiceInstance.Resources.Resource0295,
                ["Calculation9"] = LocalizationServiceInstance.Resources.Resource0296,
                ["Calculation10"] = LocalizationServiceInstance.Resources.Resource0297,
                ["UpperLimit"] = LocalizationServiceInstance.Resources.Resource0105,
                ["LowerLimit"] = LocalizationServiceInstance.Resources.Resource0106,
                ["UpperLimit1"] = LocalizationServiceInstance.Resources.Resource0139,
                ["LowerLimit1"] = LocalizationServiceInstance.Resources.Resource0140,
                ["UpperLimit2"] = LocalizationServiceInstance.Resources.Resource0141,
                ["LowerLimit2"] = LocalizationServiceInstance.Resources.Resource0142,
                ["UpperLimit3"] = LocalizationServiceInstance.Resources.Resource0143,
                ["LowerLimit3"] = LocalizationServiceInstance.Resources.Resource0144,
                ["UpperLimit4"] = LocalizationServiceInstance.Resources.Resource0145,
                ["LowerLimit4"] = LocalizationServiceInstance.Resources.Resource0146,
                ["UpperLimit5"] = LocalizationServiceInstance.Resources.Resource0147,
                ["LowerLimit5"] = LocalizationServiceInstance.Resources.Resource0148,
                ["UpperLimit6"] = LocalizationServiceInstance.Resources.Resource0298,
                ["LowerLimit6"] = LocalizationServiceInstance.Resources.Resource0299,
                ["UpperLimit7"] = LocalizationServiceInstance.Resources.Resource0300,
                ["LowerLimit7"] = LocalizationServiceInstance.Resources.Resource0301,
                ["UpperLimit8"] = LocalizationServiceInstance.Resources.Resource0302,
                ["LowerLimit8"] = LocalizationServiceInstance.Resources.Resource0303,
                ["UpperLimit9"] = LocalizationServiceInstance.Resources.Resource0304,
                ["LowerLimit9"] = LocalizationServiceInstance.Resources.Resource0305,
                ["UpperLimit10"] = LocalizationServiceInstance.Resources.Resource0306,
                ["LowerLimit10"] = LocalizationServiceInstance.Resources.Resource0307,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Gets field map of Excellence pH+Ion Measurement Data.
        /// </summary>
        /// <returns>Field map of Excellence pH+Ion Measurement Data.</returns>
        private Dictionary<string, string> GetSevenExcellencePhIonMeasFieldMap()
        {
            // Registered for both Ph and PhIon measurements on SevenExcellence, with 68 entries,
            // the largest map in the class. As a result, plain pH exports also carry the ion and
            // incremental-method columns, such as IncrementType, StandardVolume, VolumePerAddition
            // and the two concentration pairs. Trace: GetHeaderFieldMap(SevenExcellence,
            // Measurement, Ph) looks up (Ph, Measurement), lands on this factory and returns all
            // 68 keys.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultLimit"] = LocalizationServiceInstance.Resources.Resource0313,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["TemperatureSensor"] = LocalizationServiceInstance.Resources.Resource0099,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["IntervalTime"] = LocalizationServiceInstance.Resources.Resource0112,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["OffsetForRelmV"] = LocalizationServiceInstance.Resources.Resource0312,
                ["IncrementType"] = LocalizationServiceInstance.Resources.Resource0108,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080,
                ["IonCharge"] = LocalizationServiceInstance.Resources.Resource0115,
                ["SampleVolume"] = LocalizationServiceInstance.Resources.Resource0109,
                ["StandardVolume"] = LocalizationServiceInstance.Resources.Resource0110,
                ["VolumePerAddition"] = LocalizationServiceInstance.Resources.Resource0113,
                ["StandardConcentration"] = LocalizationServiceInstance.Resources.Resource0111,
                ["StandardConcentrationUnit"] = LocalizationServiceInstance.Resources.Resource0135,
                ["SampleConcentration"] = LocalizationServiceInstance.Resources.Resource0136,
                ["SampleConcentrationUnit"] = LocalizationServiceInstance.Resources.Resource0137,
                ["SampleComment"] = LocalizationServiceInstance.Resources.Resource0291,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["Calculation1"] = LocalizationServiceInstance.Resources.Resource0117,
                ["Calculation2"] = LocalizationServiceInstance.Resources.Resource0118,
                ["Calculation3"] = LocalizationServiceInstance.Resources.Resource0119,
                ["Calculation4"] = LocalizationServiceInstance.Resources.Resource0120,
                ["Calculation5"] = LocalizationServiceInstance.Resources.Resource0121,
                ["Calculation6"] = LocalizationServiceInstance.Resources.Resource0293,
                ["Calculation7"] = LocalizationServiceInstance.Resources.Resource0294,
                ["Calculation8"] = LocalizationServiceInstance.Resources.Resource0295,
                ["Calculation9"] = LocalizationServiceInstance.Resources.Resource0296,
                ["Calculation10"] = LocalizationServiceInstance.Resources.Resource0297,
                ["ResultLimitStatus"] = LocalizationServiceInstance.Resources.Resource0134,
                ["UpperLimit"] = LocalizationServiceInstance.Resources.Resource0105,
                ["LowerLimit"] = LocalizationServiceInstance.Resources.Resource0106,
                ["UpperLimit1"] = LocalizationServiceInstance.Resources.Resource0139,
                ["LowerLimit1"] = LocalizationServiceInstance.Resources.Resource0140,
                ["UpperLimit2"] = LocalizationServiceInstance.Resources.Resource0141,
                ["LowerLimit2"] = LocalizationServiceInstance.Resources.Resource0142,
                ["UpperLimit3"] = LocalizationServiceInstance.Resources.Resource0143,
                ["LowerLimit3"] = LocalizationServiceInstance.Resources.Resource0144,
                ["UpperLimit4"] = LocalizationServiceInstance.Resources.Resource0145,
                ["LowerLimit4"] = LocalizationServiceInstance.Resources.Resource0146,
                ["UpperLimit5"] = LocalizationServiceInstance.Resources.Resource0147,
                ["LowerLimit5"] = LocalizationServiceInstance.Resources.Resource0148,
                ["UpperLimit6"] = LocalizationServiceInstance.Resources.Resource0298,
                ["LowerLimit6"] = LocalizationServiceInstance.Resources.Resource0299,
                ["UpperLimit7"] = LocalizationServiceInstance.Resources.Resource0300,
                ["LowerLimit7"] = LocalizationServiceInstance.Resources.Resource0301,
                ["UpperLimit8"] = LocalizationServiceInstance.Resources.Resource0302,
                ["LowerLimit8"] = LocalizationServiceInstance.Resources.Resource0303,
                ["UpperLimit9"] = LocalizationServiceInstance.Resources.Resource0304,
                ["LowerLimit9"] = LocalizationServiceInstance.Resources.Resource0305,
                ["UpperLimit10"] = LocalizationServiceInstance.Resources.Resource0306,
                ["LowerLimit10"] = LocalizationServiceInstance.Resources.Resource0307,
                //#83004: include sensor module type and serial number
                ["ModuleType"] = LocalizationServiceInstance.Resources.Resource0292,
                ["ModuleSerialNumber"] = LocalizationServiceInstance.Resources.Resource0107
            };
        }

        /// <summary>
        /// Shared by the Ph, PhIon, Redox and Conductivity verifications on Direct. The ion and molar-mass
        /// columns therefore appear even for conductivity verifications.
        /// </summary>
        private Dictionary<string, string> GetSevenDirectVerificationFieldMap()
        {
            // Has 23 entries. It is the only map with RawResult, RawResultUnit, ExpectedResult and
            // the three Verification keys. It shares BufferStandardLotNumber with the Direct
            // calibration maps and MolarMass with the Direct pH maps. Its EndpointFormat appears
            // without EndpointInterval or EndpointCriteria, which every other Direct map includes.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["RawResult"] = LocalizationServiceInstance.Resources.Resource0487,
                ["RawResultUnit"] = LocalizationServiceInstance.Resources.Resource0058,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["ExpectedResult"] = LocalizationServiceInstance.Resources.Resource0358,
                ["VerificationCriteria"] = LocalizationServiceInstance.Resources.Resource0503,
                ["VerificationCriteriaUnit"] = LocalizationServiceInstance.Resources.Resource0512,
                ["VerificationResult"] = LocalizationServiceInstance.Resources.Resource0361,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["BufferStandardLotNumber"] = LocalizationServiceInstance.Resources.Resource0519,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["IonCharge"] = LocalizationServiceInstance.Resources.Resource0115,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080,
                ["MolarMass"] = LocalizationServiceInstance.Resources.Resource0513,
            };
        }

        /// <summary>
        /// Builds the header map for conductivity calibrations on SevenDirect, the only factory
        /// registered for (Conductivity, Calibration) on that instrument.
        /// </summary>
        private Dictionary<string, string> GetSevenDirectCondCalibFieldMap()
        {
            // Has 16 entries. Like the SevenCompact, Duo, Seven2Go and FiveEasy conductivity
            // calibrations, it keys the standard as Standard and StandardUnit. It adds MethodId,
            // EndpointInterval, EndpointCriteria, Status and the Direct-only
            // BufferStandardLotNumber, which those maps lack. It has no ion or molar-mass columns,
            // unlike the Direct pH calibration.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["Standard"] = LocalizationServiceInstance.Resources.Resource0071,
                ["StandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["ConductivityConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["BufferStandardLotNumber"] = LocalizationServiceInstance.Resources.Resource0519,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055
            };
        }

        /// <summary>
        /// Builds the header map shared by the Ph and PhIon calibrations on SevenDirect.
        /// </summary>
        private Dictionary<string, string> GetSevenDirectPhCalibFieldMap()
        {
            // Has 25 entries. Unlike the other pH calibrations it includes MolarMass, IonType and
            // IonCharge, so both registered modes get the same ion columns; it also adds the lot
            // number and ActualBufferStandardValue. Entries are not grouped by topic, and
            // BufferStandardUnit sits far from BufferStandardValue. This does not affect lookups,
            // because keys, not positions, identify the columns.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["ActualBufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0309,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0077,
                ["BufferStandardLotNumber"] = LocalizationServiceInstance.Resources.Resource0519,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["IonCharge"] = LocalizationServiceInstance.Resources.Resource0115,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080,
                ["MolarMass"] = LocalizationServiceInstance.Resources.Resource0513
            };
        }

        /// <summary>
        /// Builds the header map for conductivity readings on SevenDirect, the only factory
        /// registered for (Conductivity, Measurement) there.
        /// </summary>
        private Dictionary<string, string> GetSevenDirectCondMeasFieldMap()
        {
            // Has 27 entries. It has only the unnumbered UpperLimit and LowerLimit pair, with none
            // of the ten numbered pairs, no Calculation keys and no ModuleType. It includes both
            // TemperatureCorrection and TemperatureCorrectionFactor, with resources 0066 and 0310,
            // as the Excellence conductivity measurement map does. It has no limit-status key, so
            // ResultLimit and Status are the only verdict columns.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0066,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["UsedCellConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["IntervalTime"] = LocalizationServiceInstance.Resources.Resource0112,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["MethodId"] = LocalizationServiceInstance.Resources.Resource0087,
                ["ResultLimit"] = LocalizationServiceInstance.Resources.Resource0313,
                ["LowerLimit"] = LocalizationServiceInstance.Resources.Resource0106,
                ["UpperLimit"] = LocalizationServiceInstance.Resources.Resource0105,
                ["SampleComment"] = LocalizationServiceInstance.Resources.Resource0291,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["TemperatureCorrectionFactor"] = LocalizationServiceInstance.Resources.Resource0310
            };
        }

        /// <summary>
        /// Shared by Ph, PhIon and Redox readings on Direct.
        /// </summary>
        private Dictionary<string, string> GetSevenDirectPhMeasFieldMap()
        {
            // Has 25 entries. Because Redox readings use this map, a Redox export also carries the
            // IonType, IonCharge and MolarMass columns. The map has ResultLimit with one
            // unnumbered limit pair but no ResultLimitStatus or LimitStatus key. It also has both
            // ResultInmV and OffsetForRelmV.
            return new Dictionary<string, string>()
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["EndpointInterval"] = LocalizationServiceInstance.Resources.Resource0355,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["Status"] = LocalizationServiceInstance.Resources.Resource0122,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["OffsetForRelmV"] = LocalizationServiceInstance.Resources.Resource0286,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointCriteria"] = LocalizationServiceInstance.Resources.Resource0103,
                ["IntervalTime"] = LocalizationServiceInstance.Resources.Resource0112,
                ["ResultLimit"] = LocalizationServiceInstance.Resources.Resource0313,
                ["LowerLimit"] = LocalizationServiceInstance.Resources.Resource0106,
                ["UpperLimit"] = LocalizationServiceInstance.Resources.Resource0105,
                ["IonCharge"] = LocalizationServiceInstance.Resources.Resource0115,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080,
                ["MolarMass"] = LocalizationServiceInstance.Resources.Resource0513
            };
        }
        /// <summary>
        /// Builds the conductivity-calibration header map for SevenCompactDuo, used only for
        /// (SevenCompactDuo, Calibration, Conductivity).
        /// </summary>
        private Dictionary<string, string> GetSevenCompactDuoCondCalibFieldMap()
        {
            // Has 11 entries, identical in keys and resources to GetSevenCompactCondCalibFieldMap
            // and GetSeven2GoCondCalibFieldMap. The trailing comma after UserId is allowed by C#
            // initializer syntax and adds no entry.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Standard"] = LocalizationServiceInstance.Resources.Resource0071,
                ["StandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["ConductivityConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
            };
        }
        /// <summary>
        /// Builds the pH-calibration header map for SevenCompactDuo, used only for
        /// (SevenCompactDuo, Calibration, Ph).
        /// </summary>
        private Dictionary<string, string> GetSevenCompactDuoPhCalibFieldMap()
        {
            // Has 15 entries, the same as the SevenCompact pH calibration map. BufferStandardValue
            // uses resource 0285 with no BufferStandardUnit key, as in the FiveEasy pH
            // calibration. Pro2Go and Seven2Go instead use 0076 with a separate 0077 unit column.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0285,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }
        /// <summary>
        /// Builds the conductivity-measurement header map for SevenCompactDuo, used only for
        /// (SevenCompactDuo, Measurement, Conductivity).
        /// </summary>
        private Dictionary<string, string> GetSevenCompactDuoCondMeasFieldMap()
        {
            // Has 21 entries, identical to the SevenCompact conductivity measurement map.
            // LimitStatus here uses resource 0122, which the Excellence and Direct maps attach to
            // a key named Status. A caller looking for a Status key will therefore not find one in
            // Compact or Duo exports. CalibrationRemainder appears only in Compact and Duo
            // measurement maps.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0066,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["LimitStatus"] = LocalizationServiceInstance.Resources.Resource0122,
                ["CalibrationRemainder"] = LocalizationServiceInstance.Resources.Resource0353,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["Resistivity"] = LocalizationServiceInstance.Resources.Resource0138,
                ["Icumsa"] = LocalizationServiceInstance.Resources.Resource0095,
                ["ConductivityUsedWater"] = LocalizationServiceInstance.Resources.Resource0096
            };
        }
        /// <summary>
        /// Builds the pH-measurement header map for SevenCompactDuo, used only for
        /// (SevenCompactDuo, Measurement, Ph).
        /// </summary>
        private Dictionary<string, string> GetSevenCompactDuoPhMeasFieldMap()
        {
            // Has 16 entries, with the same keys and resources as the SevenCompact pH and PhIon
            // measurement maps. It has ResultInmV and OffsetForRelmV but no MeasurementMode key,
            // unlike the Pro2Go, Seven2Go and FiveEasy pH measurement maps. The trailing comma
            // after the last entry is permitted and changes nothing.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["LimitStatus"] = LocalizationServiceInstance.Resources.Resource0122,
                ["CalibrationRemainder"] = LocalizationServiceInstance.Resources.Resource0353,
                ["OffsetForRelmV"] = LocalizationServiceInstance.Resources.Resource0286,
            };
        }
        /// <summary>
        /// Gets field map of Pro2GO pH Calibration Data.
        /// </summary>
        /// <returns>Field map of Pro2Go pH Calibration Data.</returns>
        private Dictionary<string, string> GetPro2GoPhCalibFieldMap()
        {
            // Has 16 entries and is used only for (Pro2Go, Calibration, Ph). Its keys and
            // resources match GetSeven2GoPhCalibFieldMap exactly. The SevenCompact PhIon
            // calibration is this same set plus IonType.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0077,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of Pro2GO pH Measurement Data.
        /// </summary>
        /// <returns>Field map of Pro2Go pH Measurement Data.</returns>
        private Dictionary<string, string> GetPro2GoPhMeasFieldMap()
        {
            // Has 14 entries and is used only for (Pro2Go, Measurement, Ph). The Seven2Go pH
            // measurement map is this set plus IonType. It has none of the LimitStatus,
            // CalibrationRemainder and OffsetForRelmV columns that the SevenCompact and Duo pH
            // maps carry.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of FiveEasy Conductivity Calibration Data.
        /// </summary>
        /// <returns>Field map of FiveEasy Conductivity Calibration Data.</returns>
        private Dictionary<string, string> GetFiveEasyCondCalibFieldMap()
        {
            // Has 7 entries: the date, the standard and its unit, the cell constant under
            // ConductivityConstant, and the three temperature keys. These are exactly the first
            // seven entries of the SevenCompact conductivity calibration map. FiveEasy adds no
            // sensor, endpoint or user columns.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Standard"] = LocalizationServiceInstance.Resources.Resource0071,
                ["StandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["ConductivityConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055
            };
        }

        /// <summary>
        /// Gets field map of FiveEasy pH Calibration Data.
        /// </summary>
        /// <returns>Field map of FiveEasy pH Calibration Data.</returns>
        private Dictionary<string, string> GetFiveEasyPhCalibFieldMap()
        {
            // Has 8 entries. Like SevenCompact, it uses resource 0285 for BufferStandardValue
            // without a unit key. It omits Slope, SlopeUnit, TemperatureCaptureMode and
            // EndpointFormat, keeping only SlopePercentage and Offset as calibration results
            // alongside CalibrationMode.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0285,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075
            };
        }

        /// <summary>
        /// Gets field map of FiveEasy Conductivity Measurement Data.
        /// </summary>
        /// <returns>Field map of FiveEasy Conductivity Measurement Data.</returns>
        private Dictionary<string, string> GetFiveEasyCondMeasFieldMap()
        {
            // Has 11 entries and no SampleId, sensor or user columns. It keeps the
            // reference-temperature pair and TdsFactor, but not the Resistivity, Icumsa or
            // ConductivityUsedWater columns that the Seven2Go and Compact conductivity measurement
            // maps add.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0310
            };
        }

        /// <summary>
        /// Gets field map of FiveEasy pH Measurement Data.
        /// </summary>
        /// <returns>Field map of FiveEasy pH Measurement Data.</returns>
        private Dictionary<string, string> GetFiveEasyPhMeasFieldMap()
        {
            // Has 8 entries, the smallest measurement map in the class. It carries MeasurementMode
            // but no ResultInmV, SampleId or sensor columns. The trailing comma after
            // EndpointFormat adds nothing.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
            };
        }

        #region SevenCompact

        /// <summary>
        /// Gets field map of Compact Conductivity Calibration Data.
        /// </summary>
        /// <returns>Field map of Compact Conductivity Calibration Data.</returns>
        private Dictionary<string, string> GetSevenCompactCondCalibFieldMap()
        {
            // Has 11 entries and is used only for (SevenCompact, Calibration, Conductivity). Its
            // key set matches the Duo and Seven2Go conductivity calibrations and contains all
            // seven keys of the FiveEasy one.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Standard"] = LocalizationServiceInstance.Resources.Resource0071,
                ["StandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["ConductivityConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
            };
        }

        /// <summary>
        /// Gets field map of Compact pH Calibration Data.
        /// </summary>
        /// <returns>Field map of Compact pH Calibration Data.</returns>
        private Dictionary<string, string> GetSevenCompactPhCalibFieldMap()
        {
            // Has 15 entries and is used only for (SevenCompact, Calibration, Ph). The PhIon
            // calibration has its own factory, with 17 entries. This map is identical in keys and
            // resources to the Duo pH calibration.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0285,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of Compact pH+Ion Calibration Data.
        /// </summary>
        /// <returns>Field map of Compact pH+Ion Calibration Data.</returns>
        private Dictionary<string, string> GetSevenCompactPhIonCalibFieldMap()
        {
            // Has 17 entries and is used only for (SevenCompact, Calibration, PhIon). It differs
            // from the Compact pH calibration in three places: BufferStandardValue uses 0076
            // instead of 0285, a BufferStandardUnit key with 0077 is added, and IonType is
            // appended. Unlike the Excellence and Direct ion calibrations, it has no IonCharge
            // key.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0077,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080
            };
        }

        /// <summary>
        /// Gets field map of Compact Conductivity Measurement Data.
        /// </summary>
        /// <returns>Field map of Compact Conductivity Measurement Data.</returns>
        private Dictionary<string, string> GetSevenCompactCondMeasFieldMap()
        {
            // Has 21 entries and is used only for (SevenCompact, Measurement, Conductivity). Its
            // keys and resources are identical to the Duo conductivity measurement map. The
            // Seven2Go map is the same set without LimitStatus and CalibrationRemainder, giving 19
            // entries.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0066,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["LimitStatus"] = LocalizationServiceInstance.Resources.Resource0122,
                ["CalibrationRemainder"] = LocalizationServiceInstance.Resources.Resource0353,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["Resistivity"] = LocalizationServiceInstance.Resources.Resource0138,
                ["Icumsa"] = LocalizationServiceInstance.Resources.Resource0095,
                ["ConductivityUsedWater"] = LocalizationServiceInstance.Resources.Resource0096
            };
        }

        /// <summary>
        /// Gets field map of Compact pH Measurement Data.
        /// </summary>
        /// <returns>Field map of Compact pH Measurement Data.</returns>
        private Dictionary<string, string> GetSevenCompactPhMeasFieldMap()
        {
            // Has 16 entries and is used only for (SevenCompact, Measurement, Ph). Its contents
            // equal those of the Compact PhIon measurement map and the Duo pH map, with no ion
            // columns.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["LimitStatus"] = LocalizationServiceInstance.Resources.Resource0122,
                ["CalibrationRemainder"] = LocalizationServiceInstance.Resources.Resource0353,
                ["OffsetForRelmV"] = LocalizationServiceInstance.Resources.Resource0286
            };
        }

        /// <summary>
        /// Gets field map of Compact pH+Ion Measurement Data.
        /// </summary>
        /// <returns>Field map of Compact pH+Ion Measurement Data.</returns>
        private Dictionary<string, string> GetSevenCompactPhIonMeasFieldMap()
        {
            // Has 16 entries and is used only for (SevenCompact, Measurement, PhIon). Although it
            // is registered as its own factory, its keys and resources match the Compact pH
            // measurement map exactly. A PhIon reading therefore exports without IonType, while
            // the Compact PhIon calibration map does include it.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["LimitStatus"] = LocalizationServiceInstance.Resources.Resource0122,
                ["CalibrationRemainder"] = LocalizationServiceInstance.Resources.Resource0353,
                ["OffsetForRelmV"] = LocalizationServiceInstance.Resources.Resource0286
            };
        }
        #endregion

        /// <summary>
        /// Gets field map of Seven2Go Dissolved Oxygen Calibration Data.
        /// </summary>
        /// <returns>Field map of Seven2Go Dissolved Oxygen Calibration Data.</returns>
        private Dictionary<string, string> GetSeven2GoDoCalibFieldMap()
        {
            // Has 14 entries and is used only for (Seven2GoPro, Calibration, Do). Its barometric
            // headers come from resources 0282 to 0284, not the 0068 to 0070 used by the
            // Excellence DO maps. The unit key is BarometricPressureUnit, as in the Excellence DO
            // calibration. The buffer standard pair shares 0071 and 0072 with the conductivity
            // calibrations.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0071,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["BarometricPressure"] = LocalizationServiceInstance.Resources.Resource0282,
                ["BarometricPressureUnit"] = LocalizationServiceInstance.Resources.Resource0283,
                ["BarometricCompensation"] = LocalizationServiceInstance.Resources.Resource0284,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of Seven2Go Conductivity Calibration Data.
        /// </summary>
        /// <returns>Field map of Seven2GOCond Calibration Data.</returns>
        private Dictionary<string, string> GetSeven2GoCondCalibFieldMap()
        {
            // Has 11 entries and is used only for (Seven2GoPro, Calibration, Conductivity). Its
            // keys and resources are the same as the SevenCompact and Duo conductivity
            // calibrations.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["Standard"] = LocalizationServiceInstance.Resources.Resource0071,
                ["StandardUnit"] = LocalizationServiceInstance.Resources.Resource0072,
                ["ConductivityConstant"] = LocalizationServiceInstance.Resources.Resource0081,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of Seven2Go pH Calibration Data.
        /// </summary>
        /// <returns>Field map of Seven2Go pH Calibration Data.</returns>
        private Dictionary<string, string> GetSeven2GoPhCalibFieldMap()
        {
            // Has 16 entries and serves both the Ph and PhIon calibrations on Seven2GoPro. Its
            // contents match the Pro2Go pH calibration exactly. Unlike the Seven2Go pH measurement
            // map it has no IonType, so PhIon calibrations export without that column.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["BufferStandardValue"] = LocalizationServiceInstance.Resources.Resource0076,
                ["BufferStandardUnit"] = LocalizationServiceInstance.Resources.Resource0077,
                ["CellConstanstResultmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["Slope"] = LocalizationServiceInstance.Resources.Resource0073,
                ["SlopeUnit"] = LocalizationServiceInstance.Resources.Resource0074,
                ["SlopePercentage"] = LocalizationServiceInstance.Resources.Resource0090,
                ["Offset"] = LocalizationServiceInstance.Resources.Resource0078,
                ["CalibrationMode"] = LocalizationServiceInstance.Resources.Resource0075,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086
            };
        }

        /// <summary>
        /// Gets field map of Seven2Go Dissolved Oxygen Measurement Data.
        /// </summary>
        /// <returns>Field map of Seven2Go Dissolved Oxygen Measurement Data.</returns>
        private Dictionary<string, string> GetSeven2GoDoMeasFieldMap()
        {
            // Has 15 entries and is used only for (Seven2GoPro, Measurement, Do). The barometric
            // unit is keyed BarometricUnit here but BarometricPressureUnit in the matching
            // calibration map, with resource 0283 in both. There is no Salinity key, which the
            // Excellence DO measurement map has.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["BarometricPressure"] = LocalizationServiceInstance.Resources.Resource0282,
                ["BarometricUnit"] = LocalizationServiceInstance.Resources.Resource0283,
                ["BarometricCompensation"] = LocalizationServiceInstance.Resources.Resource0284,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
            };
        }

        /// <summary>
        /// Gets field map of Seven2Go Conductivity Measurement Data.
        /// </summary>
        /// <returns>Field map of Seven2Go Conductivity Measurement Data.</returns>
        private Dictionary<string, string> GetSeven2GoCondMeasFieldMap()
        {
            // Has 19 entries and is used only for (Seven2GoPro, Measurement, Conductivity). It
            // equals the SevenCompact conductivity measurement map minus LimitStatus and
            // CalibrationRemainder.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["ReferenceTemperature"] = LocalizationServiceInstance.Resources.Resource0064,
                ["ReferenceTemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0065,
                ["TemperatureCorrection"] = LocalizationServiceInstance.Resources.Resource0066,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["TdsFactor"] = LocalizationServiceInstance.Resources.Resource0067,
                ["Resistivity"] = LocalizationServiceInstance.Resources.Resource0138,
                ["Icumsa"] = LocalizationServiceInstance.Resources.Resource0095,
                ["ConductivityUsedWater"] = LocalizationServiceInstance.Resources.Resource0096
            };
        }

        /// <summary>
        /// Gets field map of Seven2Go pH Measurement Data.
        /// </summary>
        /// <returns>Field map of Seven2Go pH Measurement Data.</returns>
        private Dictionary<string, string> GetSeven2GoPhMeasFieldMap()
        {
            // Has 15 entries and serves both the Ph and PhIon measurements on Seven2GoPro. IonType
            // is the last entry and appears in pH exports as well. Trace: (Seven2GoPro,
            // Measurement, PhIon) looks up (PhIon, Measurement) and lands here, giving the same 15
            // keys as a Ph request.
            return new Dictionary<string, string>
            {
                ["MeasurementDateTime"] = LocalizationServiceInstance.Resources.Resource0051,
                ["SampleId"] = LocalizationServiceInstance.Resources.Resource0061,
                ["MeasurementMode"] = LocalizationServiceInstance.Resources.Resource0098,
                ["Result"] = LocalizationServiceInstance.Resources.Resource0059,
                ["ResultUnit"] = LocalizationServiceInstance.Resources.Resource0060,
                ["ResultInmV"] = LocalizationServiceInstance.Resources.Resource0057,
                ["Temperature"] = LocalizationServiceInstance.Resources.Resource0053,
                ["TemperatureUnit"] = LocalizationServiceInstance.Resources.Resource0054,
                ["TemperatureCaptureMode"] = LocalizationServiceInstance.Resources.Resource0055,
                ["EndpointFormat"] = LocalizationServiceInstance.Resources.Resource0062,
                ["SensorId"] = LocalizationServiceInstance.Resources.Resource0056,
                ["SensorSerialNumber"] = LocalizationServiceInstance.Resources.Resource0083,
                ["LastCalibration"] = LocalizationServiceInstance.Resources.Resource0063,
                ["UserId"] = LocalizationServiceInstance.Resources.Resource0086,
                ["IonType"] = LocalizationServiceInstance.Resources.Resource0080
            };
        }
    }
}
