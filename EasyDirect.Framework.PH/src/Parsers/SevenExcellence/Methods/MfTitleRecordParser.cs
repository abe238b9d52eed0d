/*
 * Parses a title record by running ParseParams and then forwarding each top-level parameter.
 * Subfields are not visited.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfTitleRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            foreach (var param in rec.paramlist)
            {
                ParseParameter(param, multiMethodParsedData, ParameterParser);
            }
        }
        /// <summary>
        /// Forwards unconditionally, with no measurement-count or type filtering.
        /// </summary>
        internal override void ParseParameter(param parameter,MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            parseParameter.Parse(parameter, multiMethodParsedData);
        }
        #endregion Protected Methods
    }
}
