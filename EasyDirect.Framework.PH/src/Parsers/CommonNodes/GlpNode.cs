/*
 * Acts as a gate: only a line that is exactly 'GLP', in that case and with no surrounding spaces,
 * lets parsing continue.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    

    class GlpNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if(string.Compare(receivedResult, "GLP", StringComparison.Ordinal) == 0)
            {
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
