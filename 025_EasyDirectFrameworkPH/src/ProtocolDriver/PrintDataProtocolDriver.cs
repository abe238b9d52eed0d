namespace EasyDirect.Framework.PH.ProtocolDriver
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Framework.Common.Enums;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser;
    using EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser;
    using EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser;
    using EasyDirect.Framework.PH.Parsers.Seven2GoParser.ConductivityParser;
    using EasyDirect.Framework.PH.Parsers.Seven2GoParser.DissolvedOxygenParser;
    using EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser;
    using EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser;
    using EasyDirect.Framework.PH.Parsers.SevenCompact.PHParser;
    using EasyDirect.Framework.PH.Parsers.SevenCompactDuo;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    /// <summary>
    /// Reads the printouts ("print data") a meter sends line by line. The line parser is picked
    /// from the model the meter reported on detection (<see cref="InstrumentDetails.InstrumentData"/>),
    /// and its records are passed on through <see cref="ParsingCompleted"/>.
    /// </summary>
    public class PrintDataProtocolDriver : IProtocolDriver
    {
        #region Fields

        /// <summary>
        /// Model words of the conductivity meters: FiveEasy Plus FP30, Seven2Go pro S7, SevenCompact S230.
        /// </summary>
        private static readonly string[] ConductivityModelWords = { "COND", "FP30", "S7", "S230" };

        /// <summary>
        /// Model words of the dissolved oxygen meters: Seven2Go pro S9.
        /// </summary>
        private static readonly string[] DissolvedOxygenModelWords = { "OXYGEN", "DO", "S9" };

        private readonly IParser parser;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDataProtocolDriver"/> class.
        /// </summary>
        /// <param name="instrumentDetails">The details of the detected meter.</param>
        public PrintDataProtocolDriver(InstrumentDetails instrumentDetails)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDetails != null, "instrumentDetails is null");
            this.parser = CreateParser(instrumentDetails.InstrumentData ?? instrumentDetails.InstrumentType ?? string.Empty);
            ContractChecks.Requires<EasyDirectFatalException>(this.parser != null, $"No printout parser for the instrument '{instrumentDetails.InstrumentData}'");
            this.parser.ParsingCompleted += this.OnParsingCompleted;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the records of each complete printout.
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion

        #region Methods

        /// <summary>
        /// Drops any printout in progress.
        /// </summary>
        public void Initialize()
        {
            this.parser.Initialize();
        }

        /// <summary>
        /// Print data is only received; nothing is sent to the meter through this driver.
        /// </summary>
        public string BuildRequest(RequestOperation requestOperation, Enum requestType, IEnumerable<object> parameters = null)
        {
            throw new NotSupportedException("The print data protocol sends no requests.");
        }

        /// <summary>
        /// Hands one printout line to the parser.
        /// </summary>
        /// <param name="receivedString">One received line.</param>
        /// <returns>What the parser returns.</returns>
        public object ParseResonse(string receivedString)
        {
            return this.parser.Parse(receivedString);
        }

        /// <summary>
        /// Picks the parser by the model text, e.g. "FiveEasy Plus Cond", "Seven2Go pro S9" or
        /// "SevenCompact S220".
        /// </summary>
        private static IParser CreateParser(string model)
        {
            var words = model.ToUpperInvariant().Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var isConductivity = words.Any(ConductivityModelWords.Contains);
            var isDissolvedOxygen = words.Any(DissolvedOxygenModelWords.Contains);
            var name = model.Replace(" ", string.Empty).ToUpperInvariant();

            if (name.StartsWith("FIVEEASYPLUS", StringComparison.Ordinal))
            {
                return isConductivity ? new FiveEasyPlusConductivityParser() : (IParser)new FiveEasyPlusPhParser();
            }

            if (name.StartsWith("SEVEN2GOPRO", StringComparison.Ordinal))
            {
                return isDissolvedOxygen ? new Seven2GoDoParser() : isConductivity ? new Seven2GoConductivityParser() : (IParser)new Seven2GoPhParser();
            }

            if (name.StartsWith("SEVENCOMPACTDUO", StringComparison.Ordinal))
            {
                return new SevenCompactDuoParser();
            }

            if (name.StartsWith("SEVENCOMPACT", StringComparison.Ordinal))
            {
                return isConductivity ? new SevenCompactConductivityParser() : (IParser)new SevenCompactPhParser();
            }

            if (name.StartsWith("PRO2GO", StringComparison.Ordinal))
            {
                return new Pro2GoPhParser();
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
