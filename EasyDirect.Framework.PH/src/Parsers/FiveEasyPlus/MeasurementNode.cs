/*
 * Checks that a received line is exactly the measurement header text, using ordinal comparison. On
 * a match it returns whatever its next-node selector yields; any other line returns an empty node.
 */
using EasyDirect.Framework.PH.Parsers.CommonNodes;

namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus
{
    internal class MeasurementNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (string.Compare(receivedResult, "EP,Value,Unit,Temp", System.StringComparison.Ordinal) == 0)
            {
                return NextNodeSelector();
            }
            else
            {
                return new EmptyNode();
            }
        }
    }
}
