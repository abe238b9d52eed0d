/*
 * Consumes any line without reading it and passes control to whichever next node the selector
 * picks.
 */
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class EmptyLineNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData) =>
            NextNodeSelector();
    }
}
