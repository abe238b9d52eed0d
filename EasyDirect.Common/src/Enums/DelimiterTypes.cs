namespace EasyDirect.Common.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// List of Delimiter types
    /// </summary>
    public enum DelimiterTypes
    {
        /// <summary>
        /// Tab
        /// </summary>
        [Description("\t")]
        Tab,

        /// <summary>
        /// Comma
        /// </summary>
        [Description(",")]
        Comma,

        /// <summary>
        /// Semicolon
        /// </summary>
        [Description(";")]
        SemiColon
    }
}
