/*
 * Stores the whole received line, unparsed, as the measurement's used-water text and always
 * advances to the configured next node.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    internal class ConductivityUsedWaterNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.MeasurementData.ConductivityUsedWater = receivedResult;
            return NextNodeSelector();
        }
    }
}
