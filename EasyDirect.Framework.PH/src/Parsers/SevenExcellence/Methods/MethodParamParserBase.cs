
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// Base of Seven Excellence Method ParameterParser
    /// </summary>
    internal abstract class MethodParamParserBase
    {
        /// <summary>
        /// Standard Parameter.
        /// </summary>
        private readonly ParameterParser parseParameter = new ParameterParser();

        /// <summary>
        /// The current measurement number
        /// </summary>
        private int measurementNumber;

        /// <summary>
        /// The current measurement type number
        /// </summary>
        private int measurementTypeNumber;

        /// <summary>
        /// Gets or sets measurement number
        /// </summary>
        protected int MeasurementNumber
        {
            get { return this.measurementNumber; }
            set { this.measurementNumber = value; }
        }

        /// <summary>
        /// Gets or sets measurement type number
        /// </summary>
        protected int MeasureMentTypeNumber
        {
            get { return this.measurementTypeNumber; }
            set { this.measurementTypeNumber = value; }
        }

        /// <summary>
        /// Gets Parameter Parser.
        /// </summary>
        protected ParameterParser ParameterParser
        {
            get
            {
                return this.parseParameter;
            }
        }

        /// <summary>
        /// Method to parse record
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal abstract void Parse(record rec, MultiMethodParsedData multiMethodParsedData);

        /// <summary>
        /// Method to parse the parameters
        /// </summary>
        /// <param name="parameter">Parameter to be parsed</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        /// <param name="parameterParser">Parameter parser</param>
        internal abstract void ParseParameter(param parameter, MultiMethodParsedData multiMethodParsedData, ParameterParser parameterParser);

        /// <summary>
        /// The record of an entry of a record or sequence parameter: a record parameter holds its
        /// records directly, while the records of a sequence are wrapped in item objects.
        /// </summary>
        /// <param name="entry">An entry of the parameter's Items</param>
        protected static @record RecordOf(object entry)
        {
            return entry as record ?? ((item)entry).Item;
        }

        /// <summary>
        /// Parses the parameters
        /// </summary>
        /// <param name="record">Record information</param>
        /// <param name="multiMethodParsedData">Multi method parsed data</param>
        protected void ParseParams(record record, MultiMethodParsedData multiMethodParsedData)
        {
            // These two numbers are copied in from the shared parsed data, and the write-back
            // stores the same values, leaving the shared data unchanged.
            this.measurementNumber = multiMethodParsedData.MeasurementNumber;
            this.measurementTypeNumber = multiMethodParsedData.MeasurementTypeNumber;
            multiMethodParsedData.MeasurementTypeNumber = this.measurementTypeNumber;
            multiMethodParsedData.MeasurementNumber = this.measurementNumber;
        }
    }
}
