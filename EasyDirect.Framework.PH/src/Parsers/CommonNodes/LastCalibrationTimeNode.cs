/*
 * Appends a time line such as '10:30 PM' to the last-calibration text set by LastCalibrationNode,
 * joined by a space. A line that is not a time is skipped, and parsing advances either way.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;

    class LastCalibrationTimeNode : BaseNode
    {
        private const string TimeRegex = @"^(?<TIME>)(?<VALUE>^\d{2}:\d{2}\s?(?i:AM|PM)?)\s*$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if(RegexParser.ParseReceivedResult(receivedResult, TimeRegex, out dataCollection))
            {
                // If nothing was stored before, the result starts with a space, for example '
                // 10:30'.
                parsedData.MeasurementData.LastCalibration = parsedData.MeasurementData.LastCalibration + " " + receivedResult;
                return this.NextNodeSelector();
            }

            return this.NextNodeSelector();
        }
    }
}
