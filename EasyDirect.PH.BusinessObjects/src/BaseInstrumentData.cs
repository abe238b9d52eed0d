/*
 * Defines the stored records of instrument results. A root holds the key, the instrument and a PC
 * timestamp, and a pH-family layer adds method, sensor and instrument context. Concrete
 * verification, calibration and measurement records build on that layer, and multi-method variants
 * extend the measurement and calibration records. Nearly every result value is kept as text, so a
 * record holds what the instrument reported without numeric parsing. Several columns carry EF
 * Index attributes, each naming a non-unique database index.
 */
using EasyDirect.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EasyDirect.PH.BusinessObjects
{
  public abstract class BaseInstrumentData
  {
    /// <summary>
    /// The key carries no DatabaseGenerated attribute, unlike the identity keys of the export
    /// tables.
    /// </summary>
    [Key]
    public Guid InstrumentDataId { get; set; }

    /// <summary>
    /// [Required] on a Guid can't fail validation, since a value type is never null; it only makes
    /// the column non-nullable. The named index backs queries by instrument.
    /// </summary>
    [Index("Index_InstrumentId")]
    [Required]
    public Guid InstrumentId { get; set; }
    /// <summary>
    /// Kept beside MeasurementDateTime; only that other timestamp has an index declared here.
    /// </summary>
    public DateTime PcDateTime { get; set; }
  }

  public abstract class PhBaseInstrumentData : BaseInstrumentData
  {
    /// <summary>
    /// Each of these three properties gets its own single-column index, named in its attribute.
    /// </summary>
    [Index("Index_MeasurementMode")] public MeasurementModes MeasurementMode { get; set; }
    [Index("Index_MeasurementType")] public MeasurementTypes MeasurementType { get; set; }
    /// <summary>
    /// Non-nullable Guid, so a record with no child still stores a value rather than null.
    /// </summary>
    public Guid ChildInstrumentDataId { get; set; }
    [Index("Index_MeasurementDateTime")] public DateTime MeasurementDateTime { get; set; }
    public string IonType { get; set; }
    public string SensorId { get; set; }
    public string SensorSerialNumber { get; set; }
    public string InstrumentIdentifier { get; set; }
    public string InstrumentType { get; set; }
    public string InstrumentSerialNumber { get; set; }
    public string UserId { get; set; }
    public string EndpointFormat { get; set; }
    public string EndpointCriteria { get; set; }
    public string EndpointInterval { get; set; }
    public string Stability { get; set; }
    /// <summary>
    /// Temperature and its unit are separate strings, and values compare as text: sorting "10.5"
    /// against "9.8" puts "10.5" first, because '1' comes before '9'.
    /// </summary>
    public string Temperature { get; set; }
    public string TemperatureUnit { get; set; }
    public string TemperatureCaptureMode { get; set; }
    public string Status { get; set; }
    public string MethodId { get; set; }
    public string IonCharge { get; set; }
    public string MolarMass { get; set; }
  }

  /// <summary>
  /// Verification records add the expected and obtained results and the buffer standard used. The
  /// buffer fields are declared again in CalibrationInstrumentData rather than in the base, so code
  /// typed to PhBaseInstrumentData can't reach them.
  /// </summary>
  public class VerificationInstrumentData : PhBaseInstrumentData
  {
    public string Result { get; set; }
    public string ResultUnit { get; set; }
    public string RawResult { get; set; }
    public string RawResultUnit { get; set; }
    public string ExpectedResult { get; set; }
    public string VerificationCriteria { get; set; }
    public string BufferStandardLotNumber { get; set; }
    public string VerificationCriteriaUnit { get; set; }
    public string BufferStandardValue { get; set; }
    public string BufferStandardUnit { get; set; }
    public string VerificationResult { get; set; }
  }

  /// <summary>
  /// Calibration records add slope, offset, standard and barometric fields. The pressure unit here
  /// is BarometricPressureUnit, while MeasurementInstrumentData calls its unit BarometricUnit, so
  /// mapping code must use the name of each branch.
  /// </summary>
  public class CalibrationInstrumentData : PhBaseInstrumentData
  {
    public string Standard { get; set; }
    public string StandardUnit { get; set; }
    public string CalibrationMode { get; set; }
    public string ConductivityConstant { get; set; }
    public string ConductivityConstantUnit { get; set; }
    public string BufferStandardValue { get; set; }
    public string BufferStandardLotNumber { get; set; }
    public string BufferStandardUnit { get; set; }
    public string CellConstanstResultmV { get; set; }
    public string CellConstanstResultmVUnit { get; set; }
    public string Slope { get; set; }
    public string SlopeUnit { get; set; }
    public string SlopePercentage { get; set; }
    public string SlopePercentageUnit { get; set; }
    public string Offset { get; set; }
    public string OffsetUnit { get; set; }
    public string BarometricPressure { get; set; }
    public string BarometricPressureUnit { get; set; }
    public string BarometricCompensation { get; set; }
    public string ActualBufferStandardValue { get; set; }
  }

  public class MeasurementInstrumentData : PhBaseInstrumentData
  {
    public string SampleId { get; set; }
    public string ResultInmV { get; set; }
    public string ResultInmVUnit { get; set; }
    public string Result { get; set; }
    public string ResultUnit { get; set; }
    public string OffsetForRelmV { get; set; }
    public string LastCalibration { get; set; }
    public string ReferenceTemperature { get; set; }
    public string ReferenceTemperatureUnit { get; set; }
    public string BarometricPressure { get; set; }
    public string BarometricUnit { get; set; }
    public string BarometricCompensation { get; set; }
    public string TemperatureCorrection { get; set; }
    public string Resistivity { get; set; }
    public string TdsFactor { get; set; }
    public string Icumsa { get; set; }
    public string ConductivityUsedWater { get; set; }
    public string LimitStatus { get; set; }
    public string CalibrationRemainder { get; set; }
    public string UpperLimit { get; set; }
    public string LowerLimit { get; set; }
    public string ResultLimit { get; set; }
    /// <summary>
    /// Plain bools default to false, so a record built without setting them has both limits
    /// disabled.
    /// </summary>
    public bool IsUpperLimitEnabled { get; set; }
    public bool IsLowerLimitEnabled { get; set; }
    public string IntervalTime { get; set; }
    public string IntervalIndex { get; set; }
    public string UsedCellConstant { get; set; }
    public string SampleComment { get; set; }
    public string TemperatureCorrectionFactor { get; set; }
  }

  /// <summary>
  /// Adds multi-method fields to measurement records. The ten calculation results and ten limit
  /// pairs are fixed numbered columns: an index n maps to Calculationn, UpperLimitn and LowerLimitn
  /// for 1 to 10, and an eleventh needs new properties. These pairs sit beside the inherited
  /// unnumbered UpperLimit and LowerLimit.
  /// </summary>
  public class MultiMethodMeasurementData : MeasurementInstrumentData
  {
    public string TemperatureSensor { get; set; }
    public string MethodTypeId { get; set; }
    public string GroupId { get; set; }
    public string IncrementType { get; set; }
    public string SampleVolume { get; set; }
    public string StandardVolume { get; set; }
    public string StandardConcentration { get; set; }
    public string VolumePerAddition { get; set; }
    public string Salinity { get; set; }
    public string Calculation1 { get; set; }
    public string Calculation2 { get; set; }
    public string Calculation3 { get; set; }
    public string Calculation4 { get; set; }
    public string Calculation5 { get; set; }
    public string Calculation6 { get; set; }
    public string Calculation7 { get; set; }
    public string Calculation8 { get; set; }
    public string Calculation9 { get; set; }
    public string Calculation10 { get; set; }
    public string CheckValueId { get; set; }
    public string BottleId { get; set; }
    public string SampleType { get; set; }
    public string SeedVolume { get; set; }
    public string UnitVolume { get; set; }
    public string ElapsedDays { get; set; }
    public string DissolvedOxygen { get; set; }
    public string O2Depletion { get; set; }
    public string StandardDeviation { get; set; }
    public string BodValue { get; set; }
    public string BodUnit { get; set; }
    public string ResultLimitStatus { get; set; }
    public string StandardConcentrationUnit { get; set; }
    public string SampleConcentration { get; set; }
    public string SampleConcentrationUnit { get; set; }
    public string ModuleSerialNumber { get; set; }
    public string ModuleType { get; set; }
    public bool ThresholdFlag { get; set; }
    public string UpperLimit1 { get; set; }
    public string LowerLimit1 { get; set; }
    public string UpperLimit2 { get; set; }
    public string LowerLimit2 { get; set; }
    public string UpperLimit3 { get; set; }
    public string LowerLimit3 { get; set; }
    public string UpperLimit4 { get; set; }
    public string LowerLimit4 { get; set; }
    public string UpperLimit5 { get; set; }
    public string LowerLimit5 { get; set; }
    public string UpperLimit6 { get; set; }
    public string LowerLimit6 { get; set; }
    public string UpperLimit7 { get; set; }
    public string LowerLimit7 { get; set; }
    public string UpperLimit8 { get; set; }
    public string LowerLimit8 { get; set; }
    public string UpperLimit9 { get; set; }
    public string LowerLimit9 { get; set; }
    public string UpperLimit10 { get; set; }
    public string LowerLimit10 { get; set; }
  }

  /// <summary>
  /// Calibration counterpart of the multi-method record. TemperatureSensor, MethodTypeId,
  /// ModuleSerialNumber and ModuleType are declared here again as separate properties, not shared
  /// with MultiMethodMeasurementData.
  /// </summary>
  public class MultiMethodCalibrationData : CalibrationInstrumentData
  {
    public string TemperatureSensor { get; set; }
    public string MethodTypeId { get; set; }
    public string ModuleSerialNumber { get; set; }
    public string ModuleType { get; set; }
    public string Drift { get; set; }
  }
}
