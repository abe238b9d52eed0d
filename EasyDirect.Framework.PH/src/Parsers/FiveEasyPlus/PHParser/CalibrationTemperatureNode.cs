namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    using System;
    using System.Globalization;
    using System.Linq;

    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The calibration temperature node.
    /// </summary>
    internal class CalibrationTemperatureNode : BaseNode
    {
        /// <summary>
        /// The temperature calibration regex string.
        /// </summary>
        private const string TemperatureCalibrationRegex = @"^(?<TEMP1>(?i:Temp[.]\s*(?<ID>\d)))\s*(?<VALUE>[0-9.]+)\s*(?<UNIT>[^\d]*)$";

        /// <summary>
        /// The process and return next node.
        /// </summary>
        /// <param name="receivedResult">
        /// The received result.
        /// </param>
        /// <param name="parsedData">
        /// The parsed data.
        /// </param>
        /// <returns>
        /// The <see cref="BaseNode"/>.
        /// </returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCalibrationRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 4)
            {
                // "Temp. 1" maps to the first buffer set; an out-of-range number is ignored but
                // the line still counts as parsed.
                var indexId = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (indexId >= 0
                    && parsedData.BufferValueSets != null
                    && parsedData.BufferValueSets.Count > indexId
                    && parsedData.BufferValueSets.ElementAt(indexId) != null)
                {
                    parsedData.BufferValueSets.ElementAt(indexId).Temperature = nameValueCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(indexId).TemperatureUnit = nameValueCollection.Get(3);
                }

                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
