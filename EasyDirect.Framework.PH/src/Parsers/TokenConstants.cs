namespace EasyDirect.Framework.PH.Parsers
{
    /// <summary>
    /// Group indexes and group counts of the parsed line values.
    /// </summary>
    internal static class TokenConstants
    {
        internal const int FirstValue = 1;
        internal const int SecondValue = 2;
        internal const int ThirdValue = 3;
        internal const int TwoValue = 2;
        internal const int ThreeValue = 3;
        internal const int FourValue = 4;
    }
}
