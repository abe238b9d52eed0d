/*
 * Takes the whole line as the instrument serial number, mirrors it onto the calibration and
 * measurement records, and always moves on.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using EasyDirect.PH.BusinessObjects;

    class InstrumentSerialNumberNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.CalibrationData.InstrumentSerialNumber = parsedData.MeasurementData.InstrumentSerialNumber = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
