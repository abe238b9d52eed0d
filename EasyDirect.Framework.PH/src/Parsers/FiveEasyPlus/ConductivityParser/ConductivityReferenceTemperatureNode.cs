/*
 * Parses one line that carries both the reference temperature and the temperature-compensation
 * setting into the measurement data. On a match it advances via NextNodeSelector; otherwise it
 * returns a new EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The reference temperature node.
    /// </summary>
    internal class ConductivityReferenceTemperatureNode : BaseNode
    {
        /// <summary>
        /// The reference temperature regex string.
        /// </summary>
        private const string ReferenceTemperatureRegex = @"^(?<REF_TEMP>(?i:Ref.))\s*(?<REFTEMP_VAL>[0-9.]+)\s*(?<REFTEMP_UNIT>[ø°]\s*[cCfF]*)(?<Comma>[,]*)\s*(?<TCOMP_STR>(?i:T.Comp.))\s*(?<TCOMP_VAL>[^$]*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, ReferenceTemperatureRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 6)
            {
                // Entries are read by position: 1 is the value, 2 its unit (starting with ø or °),
                // and 5 is all text after "T.Comp."; entry 3, the optional comma, is ignored. For
                // example, "Ref. 25.0 °C, T.Comp. Linear" gives 25.0, °C and Linear.
                parsedData.MeasurementData.ReferenceTemperature = nameValueCollection.Get(1);
                parsedData.MeasurementData.ReferenceTemperatureUnit = nameValueCollection.Get(2);
                parsedData.MeasurementData.TemperatureCorrection = nameValueCollection.Get(5);

                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
