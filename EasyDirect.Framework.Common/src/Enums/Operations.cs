namespace EasyDirect.Framework.Common.Enums
{
    /// <summary>
    /// Represents the operations done in AddInstrument/ProtectProfile screen
    /// </summary>
    public enum Operations
    {
        /// <summary>
        /// Represents the operation performed for Instrument Confirmation.
        /// </summary>
        InstrumentConfirmation,

        /// <summary>
        /// Represents the operation performed for adding instrument.
        /// </summary>
        AddInstrument,

        /// <summary>
        /// Represents the operation performed for deleting prompting instrument.
        /// </summary>
        DeleteInstrument
    }
}
