
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF Measure BOD Record Parser
    /// </summary>
    internal class MfMeasureBODRecordParser : MethodParamParserBase
    {
        /// <summary>
        /// Method to parse record and assign them to base.
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            base.ParseParams(rec, multiMethodParsedData);
            // The BOD flag stays set until ParseBcvRecord has processed stored results and reset
            // it.
            multiMethodParsedData.IsBodResult = true;
        }

        /// <summary>
        /// Method to parse the parameters.
        /// </summary>
        /// <param name="parameter">Parameter to be parsed</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        /// <param name="parseParameter">Parameter Parser</param>
        internal override void ParseParameter(param parameter, MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            parseParameter.Parse(parameter, multiMethodParsedData);
        }
    }
}
