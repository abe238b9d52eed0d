namespace EasyDirect.Framework.PH.Parsers.SevenDirect
{
    using System.Collections.Generic;

    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// Turns the data parsed from one telegram into the business objects that get stored.
    /// </summary>
    internal interface IBoConverter
    {
        /// <summary>
        /// Converts the parsed data to business objects.
        /// </summary>
        /// <param name="parsedData">The data parsed from one telegram.</param>
        /// <returns>The business objects to store; empty when none could be built.</returns>
        IEnumerable<PhBaseInstrumentData> ConvertToBo(SevenDirectParsedData parsedData);
    }
}
