namespace EasyDirectpH_Common.Database
{
    /// <summary>
    /// Enumerator used for different DB operations
    /// </summary>
    public enum DBOperation
    {
        /// <summary>
        /// The explicit values stay fixed, so stored or passed integers keep their meaning if
        /// members are reordered.
        /// </summary>
        None = 0,
        Install = 1,
        Remove = 2,
        Backup = 3,
        Error = 4,
        Update = 5
    }

}
