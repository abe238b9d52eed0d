namespace EasyDirect.Common.FailureContracts
{
    /// <summary>
    /// Types of update failures.
    /// </summary>
    public enum UpdateFailureType
    {
        /// <summary>
        /// Unable to connect with the server.
        /// </summary>
        UnableToConnectWithServer,

        /// <summary>
        /// The file is corrupted.
        /// </summary>
        FileCorrupted
    }
}
