/*
 * Pairs two GUID identifiers taken from untyped values, rejecting any argument that is not a boxed
 * Guid before unboxing it.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using System;

namespace EasyDirect.UI.PH.Helpers
{
    public class DataId
    {
        public DataId(object instrumentDataId, object childInstrumentDataId)
        {
            // Both checks run before either cast, so a non-Guid argument raises
            // EasyDirectException rather than InvalidCastException.
            ContractChecks.Requires<EasyDirectException>(instrumentDataId is Guid, "instrumentDataId is not GUID");
            ContractChecks.Requires<EasyDirectException>(childInstrumentDataId is Guid, "childInstrumentDataId is not GUID");
            InstrumentDataId = (Guid)instrumentDataId;
            ChildInstrumentDataId = (Guid)childInstrumentDataId;
        }

        public Guid InstrumentDataId { get; private set; }

        public Guid ChildInstrumentDataId { get; private set; }
    }
}
