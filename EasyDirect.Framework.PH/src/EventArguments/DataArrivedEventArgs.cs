using System;
using System.Collections.Generic;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.PH.EventArguments
{
    /// <summary>
    /// Carries the measurement data of one parsed instrument output, converted to service DTOs.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class DataArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataArrivedEventArgs"/> class.
        /// </summary>
        /// <param name="phInstrumentDatas">The converted instrument data.</param>
        public DataArrivedEventArgs(IEnumerable<BaseInstrumentDataDto> phInstrumentDatas)
        {
            ContractChecks.Requires<EasyDirectFatalException>(phInstrumentDatas != null, "phInstrumentDatas is null");
            this.PhInstrumentDatas = phInstrumentDatas;
        }

        /// <summary>
        /// Gets the instrument data.
        /// </summary>
        public IEnumerable<BaseInstrumentDataDto> PhInstrumentDatas { get; private set; }
    }
}
