/*
 * Holds a static lookup from each pH instrument type to the measurement mode and type pairs that
 * instrument supports. The static constructor fills the table, and the runtime runs it once before
 * the first access to MappingHelper. Callers read the table through the
 * InstrumentTypeMeasurementMap property.
 */
using EasyDirect.Common.Enums;
using System.Collections.Generic;

namespace EasyDirect.Framework.PH.Helpers
{
    public static class MappingHelper
    {        
        /// <summary>
        /// Getter-only, so the dictionary reference cannot be replaced, though keys can still be
        /// added or removed. Seven instrument types are present, and the indexer throws
        /// KeyNotFoundException for any other, so use TryGetValue or ContainsKey for a type that
        /// may not be listed.
        /// </summary>
        public static Dictionary<PhInstrumentType, List<(MeasurementModes, MeasurementTypes)>> InstrumentTypeMeasurementMap { get;  }

        /// <summary>
        /// Pair counts per instrument are FiveEasy 4, Pro2Go 2, Seven2GoPro 8, SevenCompact 6,
        /// SevenCompactDuo 4, SevenExcellence 9 and SevenDirect 11. Bod, and Redox on SevenDirect,
        /// have a Measurement pair but no Calibration pair. Order inside the measurement group
        /// differs: SevenCompact lists Conductivity before PhIon, so search a list rather than rely
        /// on positions. A repeated instrument key in the initializer would throw during type
        /// initialization, and every later use of MappingHelper would then fail with
        /// TypeInitializationException.
        /// </summary>
        static MappingHelper()
        {
            // Each pair is one supported combination, the same pairs the export has column maps
            // for (ExportHeaderDataUtility); measurement pairs come first in each list, then
            // calibration. Only SevenDirect has Verification pairs, only SevenExcellence has Bod,
            // and Pro2Go has pH only. The lists are built once in the static constructor and are
            // mutable, so a change made by any caller is seen by every other caller.
            InstrumentTypeMeasurementMap = new Dictionary<PhInstrumentType, List<(MeasurementModes, MeasurementTypes)>>()
            {
                { PhInstrumentType.FiveEasy, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration) } },
                { PhInstrumentType.Pro2Go, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration) } },
                { PhInstrumentType.Seven2GoPro, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.PhIon, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.Do, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.PhIon, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration), (MeasurementModes.Do, MeasurementTypes.Calibration) } },
                { PhInstrumentType.SevenCompact, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.PhIon, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration), (MeasurementModes.PhIon, MeasurementTypes.Calibration) } },
                { PhInstrumentType.SevenCompactDuo, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration) } },
                { PhInstrumentType.SevenExcellence, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.PhIon, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.Do, MeasurementTypes.Measurement), (MeasurementModes.Bod, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.PhIon, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration), (MeasurementModes.Do, MeasurementTypes.Calibration) } },
                { PhInstrumentType.SevenDirect, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.Ph, MeasurementTypes.Measurement), (MeasurementModes.PhIon, MeasurementTypes.Measurement), (MeasurementModes.Redox, MeasurementTypes.Measurement), (MeasurementModes.Conductivity, MeasurementTypes.Measurement), (MeasurementModes.Ph, MeasurementTypes.Calibration), (MeasurementModes.PhIon, MeasurementTypes.Calibration), (MeasurementModes.Conductivity, MeasurementTypes.Calibration), (MeasurementModes.Ph, MeasurementTypes.Verification), (MeasurementModes.PhIon, MeasurementTypes.Verification), (MeasurementModes.Redox, MeasurementTypes.Verification), (MeasurementModes.Conductivity, MeasurementTypes.Verification) } }
            };
        }


    }
}
