/*
 * Dead-end node: whatever it receives, it returns another EmptyNode, so parsing never advances
 * past it.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class EmptyNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            return new EmptyNode();
        }
    }
}
