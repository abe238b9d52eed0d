using EasyDirect.Common.Enums;
using System.Collections.Generic;

namespace EasyDirect.Framework.PH.Helpers
{
    /// <summary>
    /// Lists, per instrument model, which measurement mode and measurement type pairs that model
    /// supports.
    /// </summary>
    public static class MappingHelper
    {        
        /// <summary>
        /// Models not present as keys have no entry, so an indexer lookup for them throws
        /// KeyNotFoundException; TryGetValue avoids that.
        /// </summary>
        public static Dictionary<PhInstrumentType, List<(MeasurementModes, MeasurementTypes)>> InstrumentTypeMeasurementMap { get;  }

        static MappingHelper()
        {
            // Each pair is one supported combination; Cal pairs come first in each list, then Msr,
            // and only Lab has ProcessMsr pairs. Gel appears only for Turbidity and only with Cal,
            // and Lab mode only for the Lab model, with Cal and ProcessMsr but not Msr. For
            // example Sharky supports two pairs, FreshWater with Cal and FreshWater with Msr,
            // while Motility supports eight. The lists are built once in the static constructor
            // and are mutable, so a change made by any caller is seen by every other caller.
            InstrumentTypeMeasurementMap = new Dictionary<PhInstrumentType, List<(MeasurementModes, MeasurementTypes)>>()
            {
                { PhInstrumentType.BluePhase, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr) } },
                { PhInstrumentType.Sharky, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr) } },
                { PhInstrumentType.Motility, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.Conventional, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.Sequence, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.Conventional, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr), (MeasurementModes.Sequence, MeasurementTypes.Msr) } },
                { PhInstrumentType.Laser, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.Conventional, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr), (MeasurementModes.Conventional, MeasurementTypes.Msr) } },
                { PhInstrumentType.Foss, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr) } },
                { PhInstrumentType.Turbidity, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.Conventional, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.Sequence, MeasurementTypes.Cal), (MeasurementModes.Gel, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.Conventional, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr), (MeasurementModes.Sequence, MeasurementTypes.Msr) } },
                { PhInstrumentType.Lab, new List<(MeasurementModes, MeasurementTypes)>(){ (MeasurementModes.FreshWater, MeasurementTypes.Cal), (MeasurementModes.Conventional, MeasurementTypes.Cal), (MeasurementModes.Lab, MeasurementTypes.Cal), (MeasurementModes.FlowThrough, MeasurementTypes.Cal), (MeasurementModes.FreshWater, MeasurementTypes.Msr), (MeasurementModes.Conventional, MeasurementTypes.Msr), (MeasurementModes.FlowThrough, MeasurementTypes.Msr), (MeasurementModes.FreshWater, MeasurementTypes.ProcessMsr), (MeasurementModes.Conventional, MeasurementTypes.ProcessMsr), (MeasurementModes.Lab, MeasurementTypes.ProcessMsr), (MeasurementModes.FlowThrough, MeasurementTypes.ProcessMsr) } }
            };
        }


    }
}
