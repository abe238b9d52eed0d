using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Specialized;

namespace EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser
{
    /// <summary>
    /// This class is used for checking ion during calibrarion
    /// </summary>
    internal class PhCalibrationIonDeciderNode : BaseNode
    {
        /// <summary>
        /// This Ion regex is followed by a space and the ion txt
        /// </summary>
        private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

        /// <summary>
        /// Buffer regex
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";        

        /// <summary>
        /// This method checks Ion in receivedResult and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // Ion lines are tried first, then buffer lines. This node has no standard or
            // fixed-text handling.
            NameValueCollection nameValueCollection;
            if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 2)
                {
                    // Entry 1 is the text after "Ion:", and it may be empty.
                    parsedData.CalibrationData.IonType = nameValueCollection.Get(1);
                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // Every matching buffer line is appended. IDs are not used to pick a slot.
                    var bufferInfo = new EasyDirect.PH.BusinessObjects.CalibrationInstrumentData
                    {
                        BufferStandardValue = nameValueCollection.Get(2),
                        BufferStandardUnit = nameValueCollection.Get(3)
                    };

                    // The list is created on first use.
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new System.Collections.Generic.List<EasyDirect.PH.BusinessObjects.CalibrationInstrumentData>();
                    }

                    parsedData.BufferValueSets.Add(bufferInfo);
                    return NextNodeSelector();
                }
            }

            // Any line that is neither an ion line nor a buffer line ends the chain here.
            return new EmptyNode();
        }
    }
}
