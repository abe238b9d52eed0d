/*
 * Reads the calibration standard line and records its nominal value as a new buffer value set:
 * "Saturated air" becomes 100 % and "Zero point standard" becomes 0 %. The BufferValueSets list is
 * created on first use.
 */
using System;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.DissolvedOxygenParser
{
    internal class StandardNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (receivedResult.Equals("Saturated air", StringComparison.Ordinal))
            {
                CalibrationInstrumentData bufferValueSet = new CalibrationInstrumentData()
                {
                    BufferStandardValue = "100",
                    BufferStandardUnit = "%"
                };
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferValueSet);
            }
            else if (receivedResult.Equals("Zero point standard", StringComparison.Ordinal))
            {
                CalibrationInstrumentData bufferValueSet = new CalibrationInstrumentData()
                {
                    BufferStandardValue = "0",
                    BufferStandardUnit = "%"
                };
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferValueSet);
            }

            // Unlike the slope decider, an unrecognised line adds no set but still moves on to the
            // next node rather than ending the chain.
            return NextNodeSelector();
        }
    }
}
