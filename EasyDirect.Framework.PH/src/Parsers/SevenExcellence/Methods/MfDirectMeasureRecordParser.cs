/*
 * Reads a direct-measure method record into the shared MultiMethodParsedData after the base
 * ParseParams step. Of the record's subfields, only the one whose 1-based position equals
 * MeasurementTypeNumber is parsed. Its plain parameters go straight to ParameterParser. For record
 * or sequence parameters, each contained item's parameter list is forwarded. That forwarding is
 * gated by CurrentMeasurementType against the MeasurementTypes entry for the chosen type. If
 * MeasurementTypeNumber is 0 or above the subfield count, no subfield content is parsed.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfDirectMeasureRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            for (int i = 0; i < rec.sflist.Length; i++)
            {
                // The flag follows the subfield index, so it is false while the first subfield is
                // visited and true for later ones. After the loop it is true only if there is more
                // than one subfield.
                multiMethodParsedData.IsMultiMeasurementModeActive = (i > 0);
                if (i + 1 == multiMethodParsedData.MeasurementTypeNumber)
                {
                    foreach (var param in rec.sflist[i].paramlist)
                    {
                        if (param.type == pdk_datatypes.record || param.type == pdk_datatypes.sequence)
                        {
                            for (int j = 0; j < param.Items.Length; j++)
                            {
                                // The type is reset to -1 for each item, so every item's first
                                // parameter is parsed. If parsing changes CurrentMeasurementType
                                // to something other than -1 or
                                // MeasurementTypes[MeasurementTypeNumber - 1], the item's
                                // remaining parameters are skipped. For example, with
                                // MeasurementTypeNumber 2 the comparison uses MeasurementTypes[1].
                                // MeasurementTypes is indexed only once the type is not -1,
                                // because || short-circuits.
                                multiMethodParsedData.CurrentMeasurementType = -1;                                
                                foreach (var item in RecordOf(param.Items[j]).paramlist)
                                {
                                    if (multiMethodParsedData.CurrentMeasurementType == -1 ||
                                        multiMethodParsedData.CurrentMeasurementType ==
                                        multiMethodParsedData.MeasurementTypes[
                                            multiMethodParsedData.MeasurementTypeNumber - 1])
                                        ParseParameter(item, multiMethodParsedData, ParameterParser);
                                }
                            }
                        }
                        else
                        {
                            ParseParameter(param, multiMethodParsedData, ParameterParser);
                        }
                    }
                }
            }
        }
        internal override void ParseParameter(param parameter, MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            parseParameter.Parse(parameter, multiMethodParsedData);
        }
        #endregion Protected Methods
    }
}
