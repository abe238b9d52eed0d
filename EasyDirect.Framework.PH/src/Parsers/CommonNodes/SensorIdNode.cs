/*
 * Stores the whole line as the sensor identifier on both the calibration and measurement records,
 * then always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class SensorIdNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.CalibrationData.SensorId = parsedData.MeasurementData.SensorId = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
