namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// Has Standard instead of Private and Public; Domain is 0 through All at 3.
    /// </summary>
    public enum FirewallProfileXP
    {
        /// <summary>
        /// Domain
        /// </summary>
        Domain,
        /// <summary>
        /// Standard
        /// </summary>
        Standard,
        /// <summary>
        /// Current
        /// </summary>
        Current,
        /// <summary>
        /// All
        /// </summary>
        All
    };
}
