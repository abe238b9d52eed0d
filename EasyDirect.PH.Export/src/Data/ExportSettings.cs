using EasyDirect.Common.Enums;

namespace EasyDirect.PH.Export.Data
{
    /// <summary>
    /// Export settings details
    /// </summary>
    public class ExportSettings
    {
        /// <summary>
        /// Gets or sets the type of the export.
        /// </summary>
        /// <value>
        /// The type of the export.
        /// </value>
        public ExportType ExportType { get; set; }

        /// <summary>
        /// Gets or sets the export path.
        /// </summary>
        /// <value>
        /// The export path.
        /// </value>
        public string ExportPath { get; set; }

        /// <summary>
        /// Gets or sets the file name prefix.
        /// </summary>
        /// <value>
        /// The file name prefix.
        /// </value>
        public string FileNamePrefix { get; set; }

        /// <summary>
        /// Gets or sets the delimiter types.
        /// </summary>
        /// <value>
        /// The delimiter type.
        /// </value>
        public DelimiterTypes DelimiterType { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [has user confirmed over write].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has user confirmed over write]; otherwise, <c>false</c>.
        /// </value>
        public bool HasUserConfirmedOverWrite { get; set; }
    }
}
