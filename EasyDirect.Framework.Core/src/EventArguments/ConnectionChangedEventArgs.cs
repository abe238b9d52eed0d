/*
 * Carries the instrument configuration whose connection changed. InstrumentBase raises
 * InstrumentConnectionChanged with it, and InstrumentSessionContainer wraps the configuration it
 * receives in a new instance before raising its own event.
 */
using System;
using EasyDirect.Common;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Core.EventArguments
{
    /// <seealso cref="System.EventArgs" />
    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionChangedEventArgs(InstrumentConfiguration instrumentConfiguration)
        {
            // A null configuration fails with EasyDirectFatalException, but the public setter can
            // still assign null later.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            this.InstrumentConfiguration = instrumentConfiguration;
        }

        /// <summary>
        /// Gets or sets the instrument configuration.
        /// </summary>
        /// <value>
        /// The instrument configuration.
        /// </value>
        public InstrumentConfiguration InstrumentConfiguration { get; set; }
    }
}
