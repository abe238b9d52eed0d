namespace EasyDirect.Common.FailureContracts
{
    /// <summary>
    /// Types of connectivity failures.
    /// </summary>
    public enum ConnectivityFailureType
    {
        /// <summary>
        /// The connection from the client to the application server is broken.
        /// </summary>
        ClientToAppServerConnectionBroken,

        /// <summary>
        /// The connection from the application server to the database is broken.
        /// </summary>
        AppServerToDatabaseConnectionBroken,

        /// <summary>
        /// The active directory domain name was not found because of missing access.
        /// </summary>
        ActiveDirectoryDomainNameNotFoundBecauseNoAccess,

        /// <summary>
        /// The call from the client to the application server timed out.
        /// </summary>
        ClientToAppServerTimeoutException,

        /// <summary>
        /// The instrument detection failed.
        /// </summary>
        InstrumentDetectionFailed,

        /// <summary>
        /// The instrument already exists.
        /// </summary>
        InstrumentAlreadyExits,

        /// <summary>
        /// The instrument verification failed.
        /// </summary>
        InstrumentVerificationFailed,

        /// <summary>
        /// The instrument does not match.
        /// </summary>
        InstrumentDoesNotMatch,

        /// <summary>
        /// The maximum number of instruments is reached.
        /// </summary>
        MaximumInstrumentsReached,

        /// <summary>
        /// The database creation failed.
        /// </summary>
        DatabaseCreationFailed,

        /// <summary>
        /// An unknown instrument was detected.
        /// </summary>
        UnknownInstrumentDetected
    }
}
