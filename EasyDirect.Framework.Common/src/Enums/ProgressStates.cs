namespace EasyDirect.Framework.Common.Enums
{
    /// <summary>
    /// Represents the Progress States
    /// </summary>
    public enum ProgressStates
    {
        /// <summary>
        /// Initial status
        /// </summary>
        UnKnown,

        /// <summary>
        /// Represents the instrument is configured
        /// </summary>
        InstrumentDetected,

        /// <summary>
        /// Represents the database is created
        /// </summary>
        DatabaseCreated,

        /// <summary>
        /// Represents instrument is added
        /// </summary>
        InstrumentAdded,

        /// <summary>
        /// Represents instrument add failed
        /// </summary>
        AddInstrumentFailed,

        /// <summary>
        /// Represents the database is deleted
        /// </summary>
        DatabaseDeleted,

        /// <summary>
        /// Represents instrument deleted
        /// </summary>
        InstrumentDeleted
    }
}
