using System;
using EasyDirect.Common;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.Core.EventArguments
{
    /// <seealso cref="System.EventArgs" />
    public class InstrumentConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationEventArgs"/> class.
        /// </summary>
        /// <param name="instrumentConfigurationDto">The instrument configuration dto.</param>
        /// <exception cref="EasyDirectFatalException">instrumentConfigurationDto is null</exception>
        public InstrumentConfigurationEventArgs(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // A null data object is rejected at construction, so handlers can read
            // InstrumentConfigurationDto without a null check unless a handler later sets it to
            // null.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            this.InstrumentConfigurationDto = instrumentConfigurationDto;
        }

        /// <summary>
        /// Gets or sets the instrument configuration dto.
        /// </summary>
        /// <value>
        /// The instrument configuration dto.
        /// </value>
        public InstrumentConfigurationDto InstrumentConfigurationDto { get; set; }
    }
}
