namespace EasyDirect.Framework.Common.Enums
{
    /// <summary>
    /// Operation types
    /// </summary>
    public enum RequestOperation
    {
        /// <summary>
        /// Create
        /// </summary>
        Create,

        /// <summary>
        /// Read
        /// </summary>
        Read,

        /// <summary>
        /// Write
        /// </summary>
        Write,

        /// <summary>
        /// Delete
        /// </summary>
        Delete
    }
}
