namespace EasyDirect.Common.FailureContracts
{
    /// <summary>
    /// Types of validation failures.
    /// </summary>
    public enum ValidationFailureType
    {
        /// <summary>
        /// The filter validation failed.
        /// </summary>
        FilterValidationFailed,

        /// <summary>
        /// The instrument configuration is invalid.
        /// </summary>
        InvalidInstrumentConfiguration,

        /// <summary>
        /// The instrument id is invalid.
        /// </summary>
        InvalidInstrumentId
    }
}
