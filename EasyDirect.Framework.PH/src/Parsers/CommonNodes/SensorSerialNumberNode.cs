/*
 * Stores the whole line as the sensor serial number on both the calibration and measurement
 * records, then always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class SensorSerialNumberNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.CalibrationData.SensorSerialNumber = parsedData.MeasurementData.SensorSerialNumber = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
