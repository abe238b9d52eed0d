
/*
 * Handles one interval record of a multi-function method. Each call turns on interval mode, counts
 * the record in MultiMethodParsedData.MeasurementCount and sets the multi-measurement flag from
 * that count. The record is expanded only when its count matches the measurement number loaded by
 * ParseParams. Its parameters then go to the shared ParameterParser, followed by the sub-function
 * chosen by the measurement type number, with nested entries flattened through RecordOf. The count
 * lives on the shared parsed data, so each record is numbered by the order of the calls.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods
{
    /// <summary>
    /// MF Interval Record Parser
    /// </summary>
    internal class MfIntervalRecordParser : MethodParamParserBase
    {
        /// <summary>
        /// Method to parse record and assign them to base.
        /// </summary>
        /// <param name="rec">Record in Method</param>
        /// <param name="multiMethodParsedData">parsed data for the method</param>
        internal override void Parse(record rec, MultiMethodParsedData multiMethodParsedData)
        {
            // ParseParams must run first, because it loads MeasurementNumber and
            // MeasureMentTypeNumber, which the checks below use.
            this.ParseParams(rec, multiMethodParsedData);
            multiMethodParsedData.IsProbableSeriesMeasure = false;
            multiMethodParsedData.IsIntervalModeActive = true;
            // Example, starting from 0: the first interval record raises the count to 1 and clears
            // the flag, and the second raises it to 2 and sets it.
            multiMethodParsedData.MeasurementCount++;
            if (multiMethodParsedData.MeasurementCount > 1)
            {
                multiMethodParsedData.IsMultiMeasurementModeActive = true;
            }
            else
            {
                multiMethodParsedData.IsMultiMeasurementModeActive = false;
            }

            // The other records only update the count and the flags. For example, when
            // MeasurementNumber is 2, records counted 1 and 3 parse nothing.
            if (multiMethodParsedData.MeasurementCount == this.MeasurementNumber)
            {
                foreach (param parameter in rec.paramlist)
                {
                    this.ParseParameter(parameter, multiMethodParsedData, this.ParameterParser);
                }

                // The sub-function loop runs once, after the parameters of the record.
                for (int measurementCount = 0; measurementCount < rec.sflist.Length; measurementCount++)
                {
                    // This is rewritten on every index, replacing the value set from
                    // MeasurementCount above. After the loop it is false for a single sub-function
                    // and true for two or more.
                    if (measurementCount > 0)
                    {
                        multiMethodParsedData.IsMultiMeasurementModeActive = true;
                    }
                    else
                    {
                        multiMethodParsedData.IsMultiMeasurementModeActive = false;
                    }

                    // MeasureMentTypeNumber is 1-based, so a type number of 2 selects sflist[1]. A
                    // value of 0, or one beyond the list, parses no sub-function.
                    if (measurementCount + 1 == this.MeasureMentTypeNumber)
                    {
                        foreach (param sf in rec.sflist[measurementCount].paramlist)
                        {
                            if (sf.type == pdk_datatypes.record || sf.type == pdk_datatypes.sequence)
                            {
                                for (int measurementTypeCount = 0; measurementTypeCount < sf.Items.Length; measurementTypeCount++)
                                {
                                    // RecordOf accepts both a bare record entry and an
                                    // item-wrapped one, so record and sequence parameters share
                                    // this loop.
                                    foreach (param measurementRecord in RecordOf(sf.Items[measurementTypeCount]).paramlist)
                                    {
                                        this.ParseParameter(measurementRecord, multiMethodParsedData, this.ParameterParser);
                                    }
                                }
                            }
                            else
                            {
                                // Scalar parameters of the sub-function are parsed directly.
                                this.ParseParameter(sf, multiMethodParsedData, this.ParameterParser);
                            }
                        }
                    }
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
