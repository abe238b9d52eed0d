/*
 * Stores the whole line, unparsed, as the measurement's resistivity and always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class ResistivityNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.MeasurementData.Resistivity = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
