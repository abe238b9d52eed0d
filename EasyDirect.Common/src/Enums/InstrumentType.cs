namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// Contains the supported Instruments
    /// </summary>
    public enum InstrumentType
    {
        /// <summary>
        /// pH and DO module.
        /// </summary>
        InstrumentpH,

        /// <summary>
        /// Moisture module
        /// </summary>
        InstrumentMoisture,

        /// <summary>
        /// Balance module
        /// </summary>
        InstrumentBalance,

        /// <summary>
        /// Pipette module
        /// </summary>
        InstrumentPipette,

        /// <summary>
        /// Quantos module
        /// </summary>
        InstrumentQuantos,

        /// <summary>
        /// UV/VIS module; left out of the full instrument list.
        /// </summary>
        UV
    }
}
