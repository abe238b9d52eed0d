/*
 * Stores the received response unchanged as the calibration unit on the shared parsed data, then
 * passes control to the next node.
 */
namespace EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser
{
    internal class PhCalibrationUnitNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The slope decider node copies this value as the unit of each standard entry it
            // parses.
            parsedData.CalibrationUnit = receivedResult;

            return NextNodeSelector();
        }
    }
}
