/*
 * Parses a sample measure-interval record by flagging a probable series measurement and forwarding
 * every top-level parameter to ParameterParser after ParseParams.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfSampleMeasureIntervalRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            // The flag is set before the parameters are forwarded and is never reset here, so it
            // stays set for later records.
            multiMethodParsedData.IsProbableSeriesMeasure = true;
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
