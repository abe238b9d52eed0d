/*
 * Routes a status line. Text starting with 'outside', in any case, becomes the limit status,
 * anything else overwrites the calibration remainder, and parsing always advances.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;

    class StatusNode : BaseNode
    {
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The line must not be null, because StartsWith is called on it.
            if (receivedResult.StartsWith("outside", StringComparison.OrdinalIgnoreCase))
            {
                parsedData.MeasurementData.LimitStatus = receivedResult;
            }
            else
            {
                parsedData.MeasurementData.CalibrationRemainder = receivedResult;
            }

            return this.NextNodeSelector();
        }
    }
}
