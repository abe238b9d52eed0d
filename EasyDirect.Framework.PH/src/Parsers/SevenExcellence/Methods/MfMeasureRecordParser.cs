/*
 * Handles repeated measure records by counting them in MeasurementCount on the shared data and
 * parsing only the one whose count equals MeasurementNumber. For that record, every top-level
 * parameter is forwarded first. Then the subfield at 1-based position MeasureMentTypeNumber is
 * read, which the temperature parser sets from M_SIGNAL. Nested record and sequence items here are
 * forwarded without the CurrentMeasurementType filter used by the direct-measure parser.
 */
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfMeasureRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            multiMethodParsedData.MeasurementCount++;
            if (multiMethodParsedData.MeasurementCount > 1)
                multiMethodParsedData.IsMultiMeasurementModeActive = true;
            else
                multiMethodParsedData.IsMultiMeasurementModeActive = false;
            // Example with MeasurementNumber 2: on the first call the count becomes 1 and nothing
            // is parsed. On the second call it becomes 2, and that record's parameters are parsed.
            if (multiMethodParsedData.MeasurementCount == MeasurementNumber)
            {
                foreach (var param in rec.paramlist)
                {
                    ParseParameter(param, multiMethodParsedData, ParameterParser);
                }

                // The subfield parameters of the selected type are passed on once, after the
                // top-level parameters.
                for (var i = 0; i < rec.sflist.Length; i++)
                {
                    // This overwrites the count-based flag set above. While the chosen subfield is
                    // parsed, the flag reflects only whether its index is above zero.
                    if (i > 0)
                        multiMethodParsedData.IsMultiMeasurementModeActive = true;
                    else
                        multiMethodParsedData.IsMultiMeasurementModeActive = false;
                    if (i + 1 == MeasureMentTypeNumber)
                    {
                        foreach (var param1 in rec.sflist[i].paramlist)
                        {
                            if (param1.type == pdk_datatypes.record || param1.type == pdk_datatypes.sequence)
                            {
                                for (var j = 0; j < param1.Items.Length; j++)
                                {
                                    foreach (var item in RecordOf(param1.Items[j]).paramlist)
                                    {
                                        ParseParameter(item, multiMethodParsedData, ParameterParser);
                                    }
                                }
                            }
                            else
                            {
                                ParseParameter(param1, multiMethodParsedData, ParameterParser);
                            }
                        }
                    }
                }
            }
        }
        internal override void ParseParameter(param parameter,MultiMethodParsedData multiMethodParsedData, ParameterParser parseParameter)
        {
            // Parameters are forwarded only while the running count matches MeasurementNumber, so
            // calls made for any other measure record are dropped.
            if (multiMethodParsedData.MeasurementCount == MeasurementNumber)
            {
                parseParameter.Parse(parameter, multiMethodParsedData);
            }
        }
        #endregion Protected Methods
    }
}
