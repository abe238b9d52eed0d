using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System.Collections.Specialized;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.ConductivityParser
{
    /// <summary>
    /// This class is used for checking Conductivity constant during calibration
    /// </summary>
    internal class ConductivityConstantNode : BaseNode
    {
        /// <summary>
        /// Asy conductivity constant regx
        /// </summary>
        private const string ConductivityConstantRegex = "^(?<CC>(?i:CC:))\\s*(?<VAL>[+-]?\\d+\\.\\d+(?i:E)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)" + @"(?<UNIT>\D+)$";

        /// <summary>
        /// This method checks in receivedResult is having conductivity constant and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection nameValueCollection;
            // The exponent form needs a dot, but the plain decimal form accepts a comma as well.
            // The unit must follow the number and contain no digits.
            if (RegexParser.ParseReceivedResult(receivedResult, ConductivityConstantRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    // Entry 1 is the number and entry 2 is the unit text after it, kept with any
                    // leading space.
                    parsedData.CalibrationData.ConductivityConstant = nameValueCollection.Get(1);
                    parsedData.CalibrationData.ConductivityConstantUnit = nameValueCollection.Get(2);
                    return NextNodeSelector();
                }
            }

            // Any other line ends the chain at this node.
            return new EmptyNode();
        }
    }
}
