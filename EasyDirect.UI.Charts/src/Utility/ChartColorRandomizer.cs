/*
 * Gives each instrument id a colour from a fixed three-colour palette, in the order the ids are
 * first requested. The colour is cached, so later calls for that id return the same colour.
 * ColorMapping records that colour together with a "serial/name" label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace EasyDirect.UI.Charts.Utility
{
    public class ChartColorRandomizer
    {
        private const int MaxNoOfInstruments = 3;

        private readonly Dictionary<int, Color> availableMTColorList;

        private readonly Dictionary<Guid, Color> colorValueForInstruments = new Dictionary<Guid, Color>();

        public Dictionary<Guid, (string instrumentNameAndserialNumber, Color instrumentColor)> ColorMapping { get; } =
            new Dictionary<Guid, (string instrumentNameAndserialNumber, Color instrumentColor)>();

        public ChartColorRandomizer()
        {
            Color firstColor = Color.FromRgb(0, 31, 164);
            Color secondColor = Color.FromRgb(131, 188, 52);
            Color thirdColor = Color.FromRgb(0, 156, 221);

            availableMTColorList = new Dictionary<int, Color>
                {
                    { 0, firstColor },
                    { 1, secondColor },
                    { 2, thirdColor },
                };
        }

        public Color GetColorForInstrumentId(Guid instrumentId, string serialNumber, string instrumentName)
        {
            // A new id takes the palette slot equal to the number of ids already cached, so the
            // fourth instrument reuses the first colour (3 % 3 = 0).
            if (!colorValueForInstruments.ContainsKey(instrumentId))
            {
                Color color = GetMTStandardColor(colorValueForInstruments.Count);
                colorValueForInstruments.Add(instrumentId, color);
                // The label comes from the arguments of the first call only; later calls with
                // other names leave it unchanged.
                if (!ColorMapping.ContainsKey(instrumentId))
                {
                    string instrumentKey = $"{serialNumber}/{instrumentName}";
                    ColorMapping.Add(instrumentId, (instrumentKey, color));
                }
            }

            return colorValueForInstruments[instrumentId];
        }

        private Color GetMTStandardColor(int index)
        {
            // The modulo keeps the index within 0..2, the only keys in the palette dictionary.
            int colorMod = index % MaxNoOfInstruments;
            return availableMTColorList[colorMod];
        }
    }
}
