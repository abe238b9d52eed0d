
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF Measure BCV Standard Record Parser
    /// </summary>
    internal class MfMeasureBCVStandardRecordParser : MethodParamParserBase
    {
        /// <summary>
        /// Method to parse record and assign them to base.
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            // A BCV standard record only copies the measurement counters; its parameters are not
            // parsed.
            base.ParseParams(rec, multiMethodParsedData);
        }

        /// <summary>
        /// Method to parse the parameters.
        /// </summary>
        /// <param name="parameter">Parameter to be parsed</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        /// <param name="parseParameter">Parameter Parser</param>
        internal override void ParseParameter(param parameter, MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
        }
    }
}
