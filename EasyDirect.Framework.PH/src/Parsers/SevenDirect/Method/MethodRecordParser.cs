/*
 * Sends each parameter of a method telegram to a handler chosen by the parameter's name. The
 * lookup table has one entry, "method_name", and names not in the table are skipped.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenDirect.Method
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

    public class MethodRecordParser
    {
        /// <summary>
        /// Maps a parameter name to its handler. The key match is exact and case-sensitive, so
        /// "Method_Name" would be ignored.
        /// </summary>
        private readonly Dictionary<string, Action<param, SevenDirectParsedData>> paramParsingMap;

        public MethodRecordParser()
        {
            paramParsingMap = new Dictionary<string, Action<param, SevenDirectParsedData>>
            {
                { "method_name", ParseMethodNameParam },
            };
        }

        internal void Parse(Telegram methodTelegram, SevenDirectParsedData parsedData)
        {
            foreach (param param in methodTelegram.paramlist)
            {
                string name = param.name;
                // Checking the key first means unknown parameters are skipped instead of raising
                // KeyNotFoundException. The ?. call also skips a key whose handler is null.
                if (paramParsingMap.ContainsKey(name))
                {
                    paramParsingMap[name]?.Invoke(param, parsedData);
                }
            }
        }

        private void ParseMethodNameParam(param param, SevenDirectParsedData parsedData)
        {
            // A null or empty Text array means there is no value, so nothing is read. Otherwise
            // only the first text element counts.
            if (param.Text?.Any() == true)
            {
                var methodName = param.Text[0];
            }
        }
    }
}
