using EasyDirect.Framework.PH.Parsers.CommonNodes;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.ConductivityParser
{
    /// <summary>
    /// This class is used for checking used water option in conductivity option setup
    /// </summary>
    internal class ConductivityUsedWaterNode : BaseNode
    {
        /// <summary>
        /// This method checks in receivedResult is having valid values and dwcides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // Any text, including an empty line, is stored as the used water setting.
            parsedData.MeasurementData.ConductivityUsedWater = receivedResult;
            // This node accepts any input and always continues.
            return NextNodeSelector();
        }
    }
}
