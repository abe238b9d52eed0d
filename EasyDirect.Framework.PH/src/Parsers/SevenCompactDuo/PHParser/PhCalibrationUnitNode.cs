using EasyDirect.Framework.PH.Parsers.CommonNodes;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser
{
    /// <summary>
    /// This class is used for checking unit during calibration
    /// </summary>
    internal class PhCalibrationUnitNode : BaseNode
    {
        /// <summary>
        /// This method checks in receivedResult is having unit response and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The whole line is stored without checks. Standard lines read later copy this as
            // their unit.
            parsedData.CalibrationUnit = receivedResult;

            // This node accepts any input, including an empty line.
            return NextNodeSelector();
        }
    }
}
