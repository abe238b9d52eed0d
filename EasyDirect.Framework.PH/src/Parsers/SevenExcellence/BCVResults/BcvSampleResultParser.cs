
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults
{
    // A class for parsing BCV results for a sample.
    internal class BcvSampleResultParser : BcvResultBase
    {
        // Parses the BCV result for a sample.
        //
        // Parameters:
        //   bcvSampleResult - An instance of `BCVSampleResult` containing the result data.
        //   parsedData      - An instance of `MultiMethodParsedData` containing the common result data.
        internal void Parse(BCVSampleResult bcvSampleResult, MultiMethodParsedData parsedData)
        {
            // Set the parsed result data.
            SetResultData(parsedData);
            // Parses the specific BCV result sample data and updates the parsedData.
            ParseBcvResults(bcvSampleResult, parsedData);
        }
    }
}
