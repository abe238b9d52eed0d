using System;
using System.Diagnostics.CodeAnalysis;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.UI.PH.EventArguments
{
    /// <summary>
    /// Class that extends the EventArgs that encapsulates a InstrumentConfigurationDto instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InstrumentConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigurationEventArgs"/> class using the given instrument configuration.
        /// </summary>
        /// <param name="instrumentConfigurationDto"><see cref="InstrumentConfigurationDto"/></param>
        public InstrumentConfigurationEventArgs(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // A null configuration raises EasyDirectFatalException, a harder failure than the
            // EasyDirectException used elsewhere.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");

            // The public setter lets handlers replace the DTO after construction, and no null
            // check is applied then.
            InstrumentConfigurationDto = instrumentConfigurationDto;
        }

        /// <summary>
        /// Gets or sets the <see cref="InstrumentConfigurationDto"/>.
        /// </summary>
        public InstrumentConfigurationDto InstrumentConfigurationDto { get; set; }
    }
}
