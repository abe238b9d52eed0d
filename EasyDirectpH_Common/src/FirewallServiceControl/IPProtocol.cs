namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// The values are the IP protocol numbers, TCP 6 and UDP 17, so they can be passed on as
    /// protocol numbers.
    /// </summary>
    public enum IPProtocol
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Tcp
        /// </summary>
        TCP = 6,  // As in table 33: https://msdn.microsoft.com/en-us/library/cc469213.aspx
        /// <summary>
        /// Udp
        /// </summary>
        Udp = 17  // As in table 33: https://msdn.microsoft.com/en-us/library/cc469213.aspx
    }
}
