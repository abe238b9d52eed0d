namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// This enum would hold the instrument model name.
    /// </summary>
    public enum PhInstrumentType
    {
        /// <summary>
        /// UnKnown instrument model
        /// </summary>
        UnKnown,

        /// <summary>
        /// ALL instrument model
        /// </summary>
        ALL,

        /// <summary>
        ///  5Easy Series instrument model
        /// </summary>
        FiveEasy,

        /// <summary>
        /// Seven2GoPro instrument model
        /// </summary>
        Seven2GoPro,

        /// <summary>
        /// SevenExcellence instrument model
        /// </summary>
        SevenExcellence,

        /// <summary>
        /// SevenCompact instrument model
        /// </summary>
        SevenCompact,

        /// <summary>
        /// SevenCompactDuo instrument model
        /// </summary>
        SevenCompactDuo,

        /// <summary>
        /// Pro2Go instrument model
        /// </summary>
        Pro2Go,

        /// <summary>
        /// SevenDirect Series instrument model
        /// </summary>
        SevenDirect,

        /// <summary>
        /// Seven1000 instrument model (serial port only)
        /// </summary>
        Seven1000,

        /// <summary>
        /// Cobas P300 instrument model (sends its data in three-byte mode)
        /// </summary>
        CobasP300
    }
}
