namespace EasyDirect.Framework.PH.Parsers
{
    #region References

    using System.Collections.Specialized;
    using System.Linq;
    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    /// Matches printout lines against the node patterns.
    /// </summary>
    internal static class RegexParser
    {
        /// <summary>
        /// Matches a line and returns its named groups in group-number order, without the whole
        /// match, so index 0 is the first named group. A named group that took no part in the match
        /// is still present, with an empty value.
        /// </summary>
        /// <param name="input">The received line.</param>
        /// <param name="pattern">The pattern with named groups.</param>
        /// <param name="collection">The named groups by name and index; null when the line does not match.</param>
        /// <returns>True when the line matches.</returns>
        internal static bool ParseReceivedResult(string input, string pattern, out NameValueCollection collection)
        {
            collection = null;
            var regex = new Regex(pattern);
            var match = regex.Match(input);
            if (!match.Success)
            {
                return false;
            }

            collection = new NameValueCollection();
            foreach (var groupNumber in regex.GetGroupNumbers().Where(number => number != 0))
            {
                collection.Add(regex.GroupNameFromNumber(groupNumber), match.Groups[groupNumber].Value);
            }

            return true;
        }

        /// <summary>
        /// Tells whether a line matches a pattern.
        /// </summary>
        /// <param name="input">The received line.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns>True when the line matches.</returns>
        internal static bool CheckForMatch(string input, string pattern)
        {
            return Regex.IsMatch(input, pattern);
        }
    }
}
