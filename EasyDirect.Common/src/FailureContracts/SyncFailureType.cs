namespace EasyDirect.Common.FailureContracts
{
    /// <summary>
    /// Types of synchronization failures.
    /// </summary>
    public enum SyncFailureType
    {
        /// <summary>
        /// The date and time synchronization failed.
        /// </summary>
        DateTimeSyncFailed
    }
}
