namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// Values are 0, 1 and 2 in declaration order, so inserting a member shifts any stored values.
    /// </summary>
    public enum DataMode
    {
        /// <summary>
        /// Indicates the data is in string format
        /// </summary>
        String,

        /// <summary>
        /// Indicates the data is in binary format
        /// </summary>
        Binary,

        /// <summary>
        /// Indicates the data is in XML format
        /// </summary>
        Xml
    }
}
