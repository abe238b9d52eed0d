/*
 * Stores the last-calibration text. A line prefixed with 'Last cal.:' keeps only what follows the
 * prefix, and any other line is stored whole. Parsing advances in both cases, except when a
 * prefixed match yields fewer than two entries.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;

    class LastCalibrationNode : BaseNode
    {
        /// <summary>
        /// For example, 'Last cal.: 3 days' stores '3 days'. The colon and the character before it
        /// are required.
        /// </summary>
        private const string LastCalibrationRegex = @"^(?<LAST_CAL>^(?i:Last cal)\.\:)\s*(?<VALUE>.*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if(RegexParser.ParseReceivedResult(receivedResult, LastCalibrationRegex, out dataCollection))
            {
                if(dataCollection != null && dataCollection.Count >= 2)
                {
                    parsedData.MeasurementData.LastCalibration = dataCollection.Get(1);
                    return this.NextNodeSelector();
                }
            }
            else
            {
                parsedData.MeasurementData.LastCalibration = receivedResult;
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
