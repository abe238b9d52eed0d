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
        PH3p
    }
}
