namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// Both covers inbound and outbound together; None is the default value, zero.
    /// </summary>
    public enum FirewallPortExceptionDirection
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Incoming
        /// </summary>
        Incoming,
        /// <summary>
        /// Outgoing
        /// </summary>
        Outgoing,
        /// <summary>
        /// Both
        /// </summary>
        Both
    }
}
