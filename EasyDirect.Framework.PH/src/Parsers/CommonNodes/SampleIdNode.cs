/*
 * Takes the whole line as the sample identifier on the measurement record and always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class SampleIdNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            parsedData.MeasurementData.SampleId = receivedResult;                        
            return this.NextNodeSelector();
        }
    }
}
