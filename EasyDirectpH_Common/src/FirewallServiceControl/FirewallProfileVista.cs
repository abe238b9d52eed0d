namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// No explicit values, so Domain is 0 through All at 4; reordering changes the stored integers.
    /// </summary>
    public enum FirewallProfileVista
    {
        /// <summary>
        /// Domain
        /// </summary>
        Domain,
        /// <summary>
        /// Private
        /// </summary>
        Private,
        /// <summary>
        /// Public
        /// </summary>
        Public,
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
