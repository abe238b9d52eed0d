using System;
using EasyDirect.Common;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Core.EventArguments
{
    /// <seealso cref="System.EventArgs" />
    public class InstrumentDetectedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentDetectedEventArgs"/> class.
        /// </summary>
        /// <param name="instrumentConfiguration">The detected Instrument configuration.</param>
        public InstrumentDetectedEventArgs(InstrumentConfiguration instrumentConfiguration)
        {
            // A null configuration is rejected at construction. The setter stays public, so it can
            // still be replaced afterwards.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            this.DetectedInstrumentConfiguration = instrumentConfiguration;
        }

        /// <summary>
        /// Gets or sets the detected instrument configuration.
        /// </summary>
        /// <value>
        /// The detected instrument configuration.
        /// </value>
        public InstrumentConfiguration DetectedInstrumentConfiguration { get; set; }
    }
}
