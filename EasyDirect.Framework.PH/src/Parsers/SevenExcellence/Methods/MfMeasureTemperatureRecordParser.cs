/*
 * Counts measure records in MeasurementCount and parses only the one matching MeasurementNumber.
 * Every parameter of that record is forwarded to ParameterParser. From M_SIGNAL it derives the
 * 1-based measurement type used by the measure parsers to choose a subfield.
 */
using System;
using EasyDirect.Framework.Common;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    internal class MfMeasureTemperatureRecordParser : MethodParamParserBase
    {
        #region Protected Methods
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            ParseParams(rec, multiMethodParsedData);
            multiMethodParsedData.MeasurementCount++;
            if (multiMethodParsedData.MeasurementCount == MeasurementNumber)
            {
                foreach (var param in rec.paramlist)
                {
                    if (param.name.ToUpperInvariant() == "M_SIGNAL")
                    {
                        int i;
                        // A null Text is read as "0", and a failed TryParse leaves i at 0. Either
                        // way the type number becomes 1. Example: "1" gives 2, selecting
                        // sflist[1]. M_SIGNAL itself is still forwarded below.
                        int.TryParse(param.Text != null ? param.Text[0] : "0", out i);
                        MeasureMentTypeNumber = i + 1;
                        multiMethodParsedData.MeasurementTypeNumber = (i + 1);
                    }
                    ParseParameter(param, multiMethodParsedData, ParameterParser);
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
