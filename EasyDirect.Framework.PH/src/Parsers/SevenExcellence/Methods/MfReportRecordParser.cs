/*
 * Runs only the base ParseParams step on a report record. None of its parameters are forwarded
 * individually.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfReportRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
        }
        /// <summary>
        /// Intentionally empty, so any parameter routed here is discarded.
        /// </summary>
        internal override void ParseParameter(param parameter,MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
        }
        #endregion Protected Methods
    }
}
