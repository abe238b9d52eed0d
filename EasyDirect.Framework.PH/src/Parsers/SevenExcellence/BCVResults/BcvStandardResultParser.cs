
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults
{
    // A class for parsing BCV results for standards.
    internal class BcvStandardResultParser : BcvResultBase
    {
        // Parses the BCV result for a standard.
        //
        // Parameters:
        //   bcvSampleResult - An instance of `BCVStandardResult` containing the result data.
        //   parsedData      - An instance of `MultiMethodParsedData` containing the common result data.
        internal void Parse(BCVStandardResult bcvSampleResult, MultiMethodParsedData parsedData)
        {
            // Set the parsed result data.
            SetResultData(parsedData);
            // Parses the specific BCV result standard data and updates the parsedData.
            ParseBcvResults(bcvSampleResult, parsedData);
        }
    }
}
