namespace EasyDirect.Common.Enums
{
    /// <summary>
    /// Enum to identify a status of auto export files.
    /// </summary>
    public enum AutoExportStatus
    {
        /// <summary>
        /// Auto export is off.
        /// </summary>
        Off,

        /// <summary>
        /// Auto export is yet to run.
        /// </summary>
        YetToRun,

        /// <summary>
        /// Auto export is successful.
        /// </summary>
        Success,

        /// <summary>
        /// Auto export is failed.
        /// </summary>
        Failed
    }
}
