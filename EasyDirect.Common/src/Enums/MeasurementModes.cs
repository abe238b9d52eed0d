namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// None is 0, so a default or unset value reads as None. Reordering changes stored values.
    /// </summary>
    public enum MeasurementModes
    {
        None,
        Ph,
        PhIon,
        Conductivity,
        /// <summary>
        /// dissolved oxygen
        /// </summary>
        Do,
        /// <summary>
        /// biological oxygen demand
        /// </summary>
        Bod,
        /// <summary>
        /// reduction - oxidation potential
        /// </summary>
        Redox,

        /// <summary>
        /// One-point pH calibration.
        /// </summary>
        PH1p,

        /// <summary>
        /// Three-point pH calibration.
        /// </summary>
        PH3p,

        /// <summary>
        /// Automatic (ion) mode of a multi-method instrument
        /// </summary>
        Automatic,

        /// <summary>
        /// Manual mode of a multi-method instrument
        /// </summary>
        Manual,

        /// <summary>
        /// Selective mode of a multi-method calibration
        /// </summary>
        Selective,

        /// <summary>
        /// Batch measurement mode
        /// </summary>
        Batch,

        /// <summary>
        /// Intrinsic measurement mode
        /// </summary>
        Intrinsic,

        /// <summary>
        /// String and emission measurement mode
        /// </summary>
        StringAndEmission,

        /// <summary>
        /// Calibration with a buffer set
        /// </summary>
        BufferSet,

        /// <summary>
        /// Buffer set check
        /// </summary>
        BufferSetCheck,

        /// <summary>
        /// Buffer set check with swing
        /// </summary>
        BufferSetCheckSwing,

        /// <summary>
        /// Offset calibration
        /// </summary>
        Offset,

        /// <summary>
        /// Compound single-point calibration
        /// </summary>
        CompoundSingleCalibration,

        /// <summary>
        /// Curve measurement
        /// </summary>
        CurveMeasurement,

        /// <summary>
        /// P-recipe measurement
        /// </summary>
        PRecipeMeasurement,

        /// <summary>
        /// Q measurement
        /// </summary>
        QMeasurement,

        /// <summary>
        /// Regular measurement mode (charts)
        /// </summary>
        RegularMeasurementMode,

        /// <summary>
        /// Group measurement mode (charts)
        /// </summary>
        GroupMeasurementMode,

        /// <summary>
        /// Individual group mode (charts)
        /// </summary>
        IndividualGroupMode,

        /// <summary>
        /// Individual repeatability mode (charts)
        /// </summary>
        IndividualRepeatabilityMode,

        /// <summary>
        /// Individual reproducibility mode (charts)
        /// </summary>
        IndividualReproducibilityMode,

        /// <summary>
        /// Verification: linearity
        /// </summary>
        Ltr,

        /// <summary>
        /// Verification: slope
        /// </summary>
        Sp,

        /// <summary>
        /// Verification: squared residuals
        /// </summary>
        Sqr,

        /// <summary>
        /// Verification: repeatability
        /// </summary>
        Sr
    }
}
