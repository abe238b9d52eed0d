/*
 * Parses a BOD sample record after ParseParams. Only three top-level parameters are read, matched
 * case-insensitively by name. The sample-common record is parsed if its sample type matches
 * BcvResultType. Base-bottle data is parsed when IsBaseResult is set, and follow-bottle data when
 * IsFollowResult is set. In both bottle cases only the bottle at 1-based position CurrentBottle is
 * used. Any other top-level parameter is not forwarded.
 */
using System;
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfSampleBODRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            foreach (var param in rec.paramlist)
            {
                if (param.type == pdk_datatypes.record && param.name.ToUpperInvariant() == "M_SAMPLECOMMON")
                {
                    // Reassigning rec does not change the outer loop, because foreach already
                    // holds the original paramlist. If the first item is not a record, nothing is
                    // parsed from it and the outer loop continues.
                    rec = param.Items[0] as record;
                    var valid = false;
                    if (rec != null)
                    {
                        foreach (var record1 in rec.paramlist)
                        {
                            if (record1.name.ToUpperInvariant() == "M_SAMPLETYPE")
                            {
                                // The sample type is compared ordinally and case-sensitively. A
                                // mismatch stops the whole Parse call through the return below.
                                // Parameters seen before M_SAMPLETYPE stay parsed, and later ones,
                                // including any bottle data, are skipped.
                                if (
                                    !record1.Text[0].Equals(multiMethodParsedData.BcvResultType,
                                        StringComparison.Ordinal))
                                {
                                    valid = true;
                                    break;
                                }
                                else
                                    ParseParameter(record1, multiMethodParsedData, ParameterParser);
                            }
                            else
                                ParseParameter(record1, multiMethodParsedData, ParameterParser);
                        }
                    }
                    if (valid) return;
                }
                else if (param.type == pdk_datatypes.sequence && param.sequenceType == pdk_datatypes.record && param.name.ToUpperInvariant() == "M_BASEBOTTLES")
                {
                    for (var i = 0; i < param.Items.Length; i++)
                    {
                        // Example: CurrentBottle 3 selects Items[2]. If CurrentBottle is 0 or
                        // exceeds the item count, no base bottle is parsed.
                        if (i + 1 == multiMethodParsedData.CurrentBottle && multiMethodParsedData.IsBaseResult)
                        {
                            foreach (var item in (param.Items[i] as item).Item.paramlist)
                            {
                                ParseParameter(item, multiMethodParsedData, ParameterParser);
                            }
                        }
                    }
                }
                else if (param.type == pdk_datatypes.sequence && param.sequenceType == pdk_datatypes.record && param.name.ToUpperInvariant() == "M_FOLLOWBOTTLES")
                {
                    for (var i = 0; i < param.Items.Length; i++)
                    {
                        // Same selection as the base bottles, but gated by IsFollowResult instead.
                        if (i + 1 == multiMethodParsedData.CurrentBottle && multiMethodParsedData.IsFollowResult)
                        {
                            foreach (var item in (param.Items[i] as item).Item.paramlist)
                            {
                                ParseParameter(item, multiMethodParsedData, ParameterParser);
                            }
                        }
                    }
                }
            }
        }
        internal override void ParseParameter(param parameter,MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            parseParameter.Parse(parameter, multiMethodParsedData);
        }
        #endregion Protected Methods
    }
}
