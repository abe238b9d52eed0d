/*
 * Stores the whole received line, unparsed, as the calibration mode, then hands control to the
 * next selected node.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class CalibrationModeNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.CalibrationData.CalibrationMode = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
