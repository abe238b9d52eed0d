using System;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF Configuration BCV Record Parser
    /// </summary>
    internal class MfConfigurationBCVRecordParser : MethodParamParserBase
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
                // Only a parameter named M_BASERECORD of record type is unpacked; matching of the
                // name ignores case.
                if (parameter.name.ToUpperInvariant() == "M_BASERECORD" && parameter.type == pdk_datatypes.record)
                {
                    foreach (object parameterItem in parameter.Items)
                    {
                        foreach (param paramlist in ((record)parameterItem).paramlist)
                        {
                            // Result infos nested in the base record are flattened, so their
                            // parameters are parsed as if they were top-level.
                            if (paramlist.name.ToUpperInvariant() == "M_RESULTINFOS" && (paramlist.type == pdk_datatypes.sequence && paramlist.sequenceType == pdk_datatypes.record))
                            {
                                foreach (object resultItem in paramlist.Items)
                                {
                                    // Each result item is cast to item, which throws if it has
                                    // another type.
                                    foreach (param record in ((item)resultItem).Item.paramlist)
                                    {
                                        this.ParseParameter(record, multiMethodParsedData, this.ParameterParser);
                                    }
                                }
                            }
                            else
                            {
                                this.ParseParameter(paramlist, multiMethodParsedData, this.ParameterParser);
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
