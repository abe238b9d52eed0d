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
        /// Inbound
        /// </summary>
        Inbound,
        /// <summary>
        /// Outbound
        /// </summary>
        Outbound,
        /// <summary>
        /// Both
        /// </summary>
        Both
    }
}
