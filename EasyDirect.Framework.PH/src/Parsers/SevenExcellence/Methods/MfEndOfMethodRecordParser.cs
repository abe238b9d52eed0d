
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF End Of Method Record Parser
    /// </summary>
    internal class MfEndOfMethodRecordParser : MethodParamParserBase
    {
        /// <summary>
        /// Method to parse the Parameter.
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            // Only the measurement counters are taken; the parameters of an end-of-method record
            // are ignored.
            this.ParseParams(rec, multiMethodParsedData);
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
