/*
 * Takes the whole line as the instrument identifier, writes it to both the calibration and
 * measurement records, and always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using EasyDirect.PH.BusinessObjects;

    class InstrumentIdNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.CalibrationData.InstrumentIdentifier = parsedData.MeasurementData.InstrumentIdentifier = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
