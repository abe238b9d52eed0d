using System;
using System.Collections.Generic;
using EasyDirect.Common;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.Framework.Core.EventArguments
{
    /// <seealso cref="System.EventArgs" />
    public class ParsingCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="parsedObject">The parsed object.</param>
        public ParsingCompletedEventArgs(IEnumerable<BaseInstrumentData> parsedObject)
        {
            // The parsed results must not be null but may be an empty sequence. The setter is
            // private, so the results cannot be replaced after construction.
            ContractChecks.Requires<EasyDirectFatalException>(parsedObject != null, "parsedObject is null");
            ParsedObject = parsedObject;
        }

        /// <summary>
        /// Gets the parsed object.
        /// </summary>
        /// <value>
        /// The parsed object.
        /// </value>
        public IEnumerable<BaseInstrumentData> ParsedObject { get; private set; }
    }
}
