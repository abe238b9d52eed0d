namespace EasyDirect.Framework.PH.ProtocolDriver
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Framework.Common.Enums;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;

    #endregion

    /// <summary>
    /// Builds SICS commands and splits SICS replies. A command is its name followed by its
    /// parameters, e.g. "I2" or "DAT 13 12 2026"; the link's framing adds the line end. A reply
    /// such as <c>I2 A "SevenCompact S220"</c> becomes the array { whole reply, "I2", "A",
    /// "SevenCompact", "S220" }: index 1 is the command echo, index 2 the status (A, I or L) and
    /// the values follow with their quotes removed.
    /// </summary>
    public class SicsProtocolDriver : IProtocolDriver
    {
        #region Constants

        /// <summary>
        /// A command echo, a one-letter status and the values, or one of the error replies ES, ET and
        /// EL, which carry no status.
        /// </summary>
        private const string ReplyRegex = @"^(?<COMMAND>[A-Z][A-Z0-9]*)\s+(?<STATUS>[AIL+-])(?:\s+(?<VALUES>.*))?$|^(?<COMMAND>E[STL])$";

        #endregion

        #region Events

        /// <summary>
        /// SICS replies are returned by ParseResonse, so this event is never raised.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion

        #region Methods

        /// <summary>
        /// SICS keeps no state between replies.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Builds the command text for a SICS request.
        /// </summary>
        /// <param name="requestOperation">Query or control; the command text does not depend on it.</param>
        /// <param name="requestType">The command, a <see cref="Enums.RequestType"/>.</param>
        /// <param name="parameters">The command parameters, sent in order and separated by spaces.</param>
        /// <returns>The command text.</returns>
        public string BuildRequest(RequestOperation requestOperation, Enum requestType, IEnumerable<object> parameters = null)
        {
            ContractChecks.Requires<EasyDirectFatalException>(requestType != null, "requestType is null");
            var parts = new List<string> { requestType.ToString() };
            if (parameters != null)
            {
                parts.AddRange(parameters.Select(parameter => Convert.ToString(parameter, CultureInfo.InvariantCulture)));
            }

            return string.Join(" ", parts);
        }

        /// <summary>
        /// Splits a SICS reply into its fields.
        /// </summary>
        /// <param name="receivedString">One received line.</param>
        /// <returns>The fields as a string array, or an empty string when the line is no SICS reply.</returns>
        public object ParseResonse(string receivedString)
        {
            var reply = receivedString?.Trim();
            if (string.IsNullOrEmpty(reply))
            {
                return string.Empty;
            }

            var match = Regex.Match(reply, ReplyRegex);
            if (!match.Success)
            {
                return string.Empty;
            }

            var fields = new List<string> { reply, match.Groups["COMMAND"].Value };
            if (match.Groups["STATUS"].Success)
            {
                fields.Add(match.Groups["STATUS"].Value);
                if (match.Groups["VALUES"].Success)
                {
                    fields.AddRange(Regex.Split(match.Groups["VALUES"].Value.Trim(), @"\s+").Select(value => value.Trim('"')));
                }
            }

            return fields.ToArray();
        }

        #endregion
    }
}
