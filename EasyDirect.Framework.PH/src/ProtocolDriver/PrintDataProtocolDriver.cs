namespace EasyDirect.Framework.PH.ProtocolDriver
{
    #region References

    using System;
    using System.Collections.Generic;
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
            this.parser = CreateParser(string.IsNullOrEmpty(instrumentDetails.InstrumentData) ? instrumentDetails.InstrumentType ?? string.Empty : instrumentDetails.InstrumentData);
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
        /// Picks the parser by the model text the meter reports, e.g. "FiveEasy Plus Conductivity",
        /// "Seven2Go pro Dissolved Oxygen" or "SevenCompact pH/Ion S220"; within a family the
        /// words decide as they do for the measurement tabs of the desktop application.
        /// </summary>
        private static IParser CreateParser(string model)
        {
            var name = model.ToUpperInvariant();
            var isConductivity = name.Contains("COND");
            var isDissolvedOxygen = name.Contains("DISSOLVED OXYGEN");
            name = name.Replace(" ", string.Empty);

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
