using System;

namespace EasyDirect.PH.Export.EventArguments
{
    /// <summary>
    /// Arguments for handling export progress event
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class ExportProgressEventArgs: EventArgs
    {
        /// <summary>
        /// Gets or sets the exported count.
        /// </summary>
        public int ExportedCount { get; set; } = 0;

        /// <summary>
        /// Gets or sets the percentage total count.
        /// </summary>
        public int PercentageTotalCount { get; set; } = 0;

        /// <summary>
        /// Gets or sets a value indicating whether [export progress complete].
        /// </summary>
        public bool IsExportprogressComplete { get; set; } = false;
    }
}
