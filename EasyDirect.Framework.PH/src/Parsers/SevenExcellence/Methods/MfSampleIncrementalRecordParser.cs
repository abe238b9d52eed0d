/*
 * Parses a sample-incremental record by marking incremental mode on the shared data and forwarding
 * every top-level parameter to ParameterParser after ParseParams.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfSampleIncrementalRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            // The flag is set before the loop, so it is already true when each parameter reaches
            // ParameterParser. Nothing here clears it.
            multiMethodParsedData.IsIncrementalModeActive = true;
            foreach (var param in rec.paramlist)
            {
                ParseParameter(param, multiMethodParsedData, ParameterParser);
            }
        }
        internal override void ParseParameter(param parameter,MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            parseParameter.Parse(parameter, multiMethodParsedData);
        }
        #endregion Protected Methods
    }
}
