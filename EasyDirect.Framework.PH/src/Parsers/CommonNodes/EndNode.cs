/*
 * Marks the end of a record, and any further line leads to an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class EndNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            return new EmptyNode();
        }
    }
}
