
/*
 * Fills the shared parsed-data object from a blank BCV result, setting the result data first and
 * then parsing the BCV results into it.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.BCVResults
{
    internal class BcvBlankResultParser : BcvResultBase
    {
        #region Internal Methods
        internal void Parse(BCVBlankResult bcvBlankResult, MultiMethodParsedData parsedData)
        {
            SetResultData(parsedData);
            ParseBcvResults(bcvBlankResult, parsedData);
        }
        #endregion Internal Methods


    }
}
