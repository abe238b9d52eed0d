namespace EasyDirect.Framework.PH.Parsers
{
    #region References

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Unit texts as the meters print them, grouped by what they measure. A line's unit is
    /// compared with these exactly and case-sensitively, before a backtick in it is turned into a
    /// dot, so both spellings are listed where the meters print a backtick.
    /// </summary>
    internal static class ParserTokenConstants
    {
        /// <summary>
        /// pH units.
        /// </summary>
        internal static readonly IEnumerable<string> UnitsForpH = new[] { "pH" };

        /// <summary>
        /// Millivolt units.
        /// </summary>
        internal static readonly IEnumerable<string> UnitsFormV = new[] { "mV" };

        /// <summary>
        /// Relative millivolt units, printed with an offset line.
        /// </summary>
        internal static readonly IEnumerable<string> UnitsForRelativemV = new[] { "Rel.mV", "Rel`mV" };

        /// <summary>
        /// Conductivity units.
        /// </summary>
        internal static readonly IEnumerable<string> UnitsForCondtivity = new[] { "µS/cm", "mS/cm", "S/m", "mS/m", "µS/m" };

        /// <summary>
        /// Units of the values derived from conductivity: TDS, salinity and resistivity.
        /// </summary>
        internal static readonly IEnumerable<string> SpecialUnitsForCondtivity = new[]
        {
            "mg/L", "g/L", "ppm", "ppt", "psu", "MΩ.cm", "MΩ`cm", "MΩ·cm", "kΩ.cm", "kΩ`cm", "kΩ·cm", "KΩ.cm", "KΩ`cm", "Ω.cm", "Ω`cm", "Ω·cm"
        };

        /// <summary>
        /// Units of conductivity ash.
        /// </summary>
        internal static readonly IEnumerable<string> UnitsForAshCondtivity = new[] { "%" };
    }
}
