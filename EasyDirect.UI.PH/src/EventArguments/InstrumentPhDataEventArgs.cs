using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.UI.PH.EventArguments
{
    /// <summary>
    /// Class that extends the EventArgs that encapsulate a pH instrument data dto instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InstrumentPhDataEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentPhDataEventArgs"/> class using the given instrument data dto.
        /// </summary>
        /// <param name="instrumentPhDataDtoValue"><see cref="BaseInstrumentDataDto"/></param>
        public InstrumentPhDataEventArgs(IEnumerable<BaseInstrumentDataDto> instrumentPhDataDtoValue)
        {
            // The sequence is stored as given and not copied, so a lazy enumerable is evaluated
            // each time handlers enumerate it.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentPhDataDtoValue != null, "pHInstrumentDataDto is null");

            InstrumentPhDataDto = instrumentPhDataDtoValue;
        }

        /// <summary>
        /// Gets or sets the <see cref="BaseInstrumentDataDto"/>.
        /// </summary>
        public IEnumerable<BaseInstrumentDataDto> InstrumentPhDataDto { get; set; }
    }
}
