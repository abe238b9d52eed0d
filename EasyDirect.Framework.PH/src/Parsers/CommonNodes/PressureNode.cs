/*
 * Stores the barometric pressure, its unit and the compensation text from a line such as 1013 mbar
 * (x) onto the current measurement; without a match it returns the preset EmptyNode.
 */
using System;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class PressureNode : BaseNode
    {
        /// <summary>
        /// The pressure needs at least two digits, so a single-digit value does not match.
        /// </summary>
        const string PressureRegex = @"^(?<BARO>)(?<PRESSURE>\d+\.?\d+?)\s*(?<UNIT>(?i:mbar)|(?i:hpa)|(?i:torr)|(?i:atm)|(?i:mmhg))\s+(?<COMP>.*)$";
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            BaseNode nextNode = new EmptyNode(); ;
            if (RegexParser.ParseReceivedResult(receivedResult, PressureRegex, out var matcheDataCollection))
            {
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 4)
                {
                    parsedData.MeasurementData.BarometricPressure = matcheDataCollection.Get(1);
                    parsedData.MeasurementData.BarometricUnit = matcheDataCollection.Get(2);
                    // Surrounding parentheses and spaces are stripped, so (abc) becomes abc.
                    parsedData.MeasurementData.BarometricCompensation = matcheDataCollection.Get(3).Trim(new char[] { '(', ' ', ')' });

                    nextNode = NextNodeSelector();
                }
            }
            return nextNode;
        }
    }
}
