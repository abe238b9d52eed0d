using System.Text;

namespace EasyDirect.PH.Export.Configuration
{
    /// <summary>
    /// Represents the Configuration details for CSV Converter
    /// </summary>
    public class CsvConverterConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsvConverterConfiguration"/> class.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="encode">The encode.</param>
        /// <param name="canWriteHeader">if set to <c>true</c> [can write header].</param>
        public CsvConverterConfiguration(string delimiter, Encoding encode, bool canWriteHeader)
        {
            // Values are fixed at construction because the properties have no setters. Neither the
            // encoding nor the delimiter is checked for null or empty here.
            CsvEncoding = encode;
            CsvDelimiter = delimiter;
            // When this is false only the data rows are written; the field map still sets the
            // column order.
            CanWriteHeaderRow = canWriteHeader;
        }

        /// <summary>
        /// Gets the CSV encoding.
        /// </summary>
        public Encoding CsvEncoding { get; }

        /// <summary>
        /// Gets the CSV delimiter.
        /// </summary>
        public string CsvDelimiter { get; }
     
        /// <summary>
        /// Gets a value indicating whether this instance can write header row.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can write header row; otherwise, <c>false</c>.
        /// </value>
        public bool CanWriteHeaderRow { get; }
    }
}
