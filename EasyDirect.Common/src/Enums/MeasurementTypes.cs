/*
 * Lists four measurement kinds, including calibration and verification.
 */
namespace EasyDirect.Common.Enums
{
    public enum MeasurementTypes
    {
        Measurement,
        Calibration,
        IntervalMeasurement,
        Verification
    }
}
