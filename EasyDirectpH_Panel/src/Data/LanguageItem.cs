/*
 * Wraps a language abbreviation in a read-only Value that only the constructor sets; null is
 * stored unchanged.
 */
using System.Diagnostics.CodeAnalysis;

namespace EasyDirectpH_Panel.Data
{
    public class LanguageItem
    {
        [ExcludeFromCodeCoverage]
        public LanguageItem(string abbreviation)
        {
            Value = abbreviation;
        }

        [ExcludeFromCodeCoverage]
        public string Value { get; }
    }
}
