using EasyDirect.PH.ServiceContracts.DataContracts;
using System.Collections.Generic;

namespace EasyDirect.PH.Export.Data
{
    /// <summary>
    /// Represents the Header and Rows to be Exported
    /// </summary>
    public class FormattedExportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedExportData"/> class.
        /// </summary>
        /// <param name="headerFieldMap">The header field map.</param>
        /// <param name="dataToBeExported">The data to be exported.</param>
        public FormattedExportData(Dictionary<string, string> headerFieldMap, IEnumerable<PhBaseInstrumentDataDto> dataToBeExported)
        {
            // The map is kept by reference rather than copied, so later changes by the caller show
            // up in the header and in the row order.
            HeaderFieldMap = headerFieldMap;
            // The sequence is stored as given and not enumerated here; a lazy query runs again
            // each time ExportData is enumerated.
            ExportData = dataToBeExported;
        }

        /// <summary>
        /// Gets or sets the header field map.
        /// </summary>
        /// <value>
        /// The header field map.
        /// </value>
        public Dictionary<string, string> HeaderFieldMap { get; set; }

        /// <summary>
        /// Gets or sets the export data.
        /// </summary>
        /// <value>
        /// The export data.
        /// </value>
        public IEnumerable<PhBaseInstrumentDataDto> ExportData { get; set; }
    }
}
