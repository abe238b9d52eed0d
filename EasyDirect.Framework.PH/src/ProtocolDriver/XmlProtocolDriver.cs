namespace EasyDirect.Framework.PH.ProtocolDriver
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Text;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Framework.Common.Enums;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Parsers.SevenDirect;
    using EasyDirect.Framework.PH.Parsers.SevenExcellence;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    /// <summary>
    /// Reads the XML telegrams of the SevenDirect and SevenExcellence meters. The hardware link
    /// hands on what it receives frame by frame (a line with the usual end-of-line framing), so the
    /// text of a telegram is gathered until its closing tag and then given to the parser of the
    /// model as a whole; its records are passed on through <see cref="ParsingCompleted"/>.
    /// </summary>
    public class XmlProtocolDriver : IProtocolDriver
    {
        #region Fields

        private const string TelegramEndTag = "</Telegram>";

        private readonly IParser parser;

        /// <summary>
        /// The text of the telegram received so far; empty between telegrams.
        /// </summary>
        private readonly StringBuilder pendingTelegram = new StringBuilder();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlProtocolDriver"/> class.
        /// </summary>
        /// <param name="instrumentDetails">The details of the detected meter.</param>
        public XmlProtocolDriver(InstrumentDetails instrumentDetails)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDetails != null, "instrumentDetails is null");
            this.parser = CreateParser(instrumentDetails.InstrumentType ?? instrumentDetails.InstrumentData ?? string.Empty);
            ContractChecks.Requires<EasyDirectFatalException>(this.parser != null, $"No XML parser for the instrument '{instrumentDetails.InstrumentType}'");
            this.parser.ParsingCompleted += this.OnParsingCompleted;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the records parsed from the telegrams.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion

        #region Methods

        /// <summary>
        /// Drops a telegram in progress and resets the parser.
        /// </summary>
        public void Initialize()
        {
            this.pendingTelegram.Clear();
            this.parser.Initialize();
        }

        /// <summary>
        /// The XML telegrams are only received; requests go through the SICS driver.
        /// </summary>
        public string BuildRequest(RequestOperation requestOperation, Enum requestType, IEnumerable<object> parameters = null)
        {
            throw new NotSupportedException("The XML protocol sends no requests.");
        }

        /// <summary>
        /// Adds received text to the telegram in progress and parses every telegram it completes.
        /// Text outside a telegram (e.g. a SICS reply) is skipped.
        /// </summary>
        /// <param name="receivedString">The received text: a whole telegram or a part of one.</param>
        /// <returns>What the parser returned for the last completed telegram; null when none was completed.</returns>
        public object ParseResonse(string receivedString)
        {
            ContractChecks.Requires<EasyDirectFatalException>(receivedString != null, "receivedString is null");
            object result = null;
            var text = receivedString;
            while (text.Length > 0)
            {
                if (this.pendingTelegram.Length == 0)
                {
                    // A telegram starts with its first tag (or the XML declaration).
                    var start = text.IndexOf('<');
                    if (start < 0)
                    {
                        break;
                    }

                    text = text.Substring(start);
                }
                else
                {
                    // The link strips the line end between the frames of one telegram.
                    this.pendingTelegram.Append('\n');
                }

                var end = text.IndexOf(TelegramEndTag, StringComparison.Ordinal);
                if (end < 0)
                {
                    this.pendingTelegram.Append(text);
                    break;
                }

                end += TelegramEndTag.Length;
                this.pendingTelegram.Append(text, 0, end);
                var telegram = this.pendingTelegram.ToString();
                this.pendingTelegram.Clear();
                result = this.parser.Parse(telegram);
                text = text.Substring(end);
            }

            return result;
        }

        /// <summary>
        /// Picks the parser by the model name, e.g. "SevenDirect SD20" or "SevenExcellence".
        /// </summary>
        private static IParser CreateParser(string model)
        {
            if (model.StartsWith("SevenDirect", StringComparison.OrdinalIgnoreCase))
            {
                return new SevenDirectParser();
            }

            if (model.StartsWith("SevenExcellence", StringComparison.OrdinalIgnoreCase))
            {
                return new SevenExcellenceParser();
            }

            return null;
        }

        private void OnParsingCompleted(object sender, ParsingCompletedEventArgs e)
        {
            this.ParsingCompleted?.Invoke(this, e);
        }

        #endregion
    }
}
