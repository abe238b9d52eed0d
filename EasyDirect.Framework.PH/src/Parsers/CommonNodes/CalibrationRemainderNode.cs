/*
 * Records the received line as the measurement's calibration remainder and moves on to the next
 * node.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class CalibrationRemainderNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // Only the first value is kept, and later lines are ignored once it is non-empty.
            // StatusNode, however, writes this field unconditionally.
            if(string.IsNullOrEmpty(parsedData.MeasurementData.CalibrationRemainder))
            {
                parsedData.MeasurementData.CalibrationRemainder = receivedResult;
            }

            return this.NextNodeSelector();
        }
    }
}
