/*
 * Event data that carries the configuration DTO of a newly detected instrument, where
 * InstrumentDetectedEventArgs holds the business object instead.
 */
using EasyDirect.Common.Exceptions;
using System;
using EasyDirect.Common;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;


namespace EasyDirect.Framework.Core.EventArguments
{
    public class NewInstrumentDetectedEventArgs : EventArgs
    {
        public NewInstrumentDetectedEventArgs(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // A null DTO fails with EasyDirectFatalException, but the public setter can later
            // assign null.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            this.DetectedInstrumentConfiguration = instrumentConfigurationDto;
        }

        public InstrumentConfigurationDto DetectedInstrumentConfiguration { get; set; }
    }
}
