
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults
{
    // A class for parsing BCV results for a seed.
    internal class BcvSeedResultParser : BcvResultBase
    {
        // Parses the BCV result for a seed.
        //
        // Parameters:
        //   bcvSampleResult - An instance of `BCVSeedResult` containing the result data.
        //   parsedData      - An instance of `MultiMethodParsedData` containing the common result data.
        internal void Parse(BCVSeedResult bcvSampleResult, MultiMethodParsedData parsedData)
        {
            // Set the parsed result data.
            SetResultData(parsedData);
            // Parses the specific BCV result seed data and updates the parsedData.
            ParseBcvResults(bcvSampleResult, parsedData);
        }
    }
}
