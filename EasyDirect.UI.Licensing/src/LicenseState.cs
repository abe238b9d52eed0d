namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// LicenseStates enumerator holds all the license state values
    /// </summary>
    public enum LicenseState
    {
        /// <summary>
        /// Not registered
        /// </summary>
        NotRegistered = 0,
        
        /// <summary>
        /// Registered 
        /// </summary>
        Registered = 1,
        
        /// <summary>
        /// Expired
        /// </summary>
        Expired = 2,
        
        /// <summary>
        /// Tampered
        /// </summary>
        Tampered = 3,
        
        /// <summary>
        /// Clock reversed
        /// </summary>
        ClockReversed = 4,
        
        /// <summary>
        /// Invalid
        /// </summary>
        Invalid = 5,
    }
}
