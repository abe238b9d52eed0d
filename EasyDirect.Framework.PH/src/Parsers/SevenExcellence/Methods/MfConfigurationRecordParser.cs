
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF Configuration Record Parser
    /// </summary>
    internal class MfConfigurationRecordParser : MethodParamParserBase
    {
        /// <summary>
        /// Method to parse record and assign them to base.
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            base.ParseParams(rec, multiMethodParsedData);

            foreach (param parameter in rec.paramlist)
            {
                // For nested parameters only the item whose one-based position equals
                // MeasureMentTypeNumber is parsed. Example: a type number of 2 selects Items[1].
                if (parameter.type == pdk_datatypes.record || parameter.type == pdk_datatypes.sequence)
                {
                    for (int parameterCount = 0; parameterCount < parameter.Items.Length; parameterCount++)
                    {
                        // A type number of zero or one above the item count matches no item, so
                        // the nested parameter is skipped.
                        if (parameterCount + 1 == this.MeasureMentTypeNumber)
                        {
                            foreach (param parameterItem in ((item)parameter.Items[parameterCount]).Item.paramlist)
                            {
                                this.ParseParameter(parameterItem, multiMethodParsedData, this.ParameterParser);
                            }
                        }
                    }
                }
                else
                {
                    this.ParseParameter(parameter, multiMethodParsedData, this.ParameterParser);
                }
            }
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
