/*
 * Wraps an instrument configuration as a bindable details object that adds an indexed type label,
 * the instrument id and firmware support state. The constructor copies the details fields from the
 * configuration's Details and the id from the configuration itself. Later property sets raise
 * change notifications through the inherited OnPropertyChanged.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System;

namespace EasyDirect.UI.PH.Helpers
{
    public class InstrumentDetailsDtoWithIndex : InstrumentDetailsDto
    {
        private string _instrumentTypeWithIndex;

        private Guid instrumentId;

        private string firmwareWarningMessage;

        /// <summary>
        /// Starts false, so a newly built instance reports unsupported firmware until a caller sets
        /// it.
        /// </summary>
        private bool isFirmwareSupported = false;

        public InstrumentDetailsDtoWithIndex(InstrumentConfigurationDto instrumentConfigurationDto, string instrumentTypeWithIndex)
        {
            // Both checks must pass before any Details member is read, so a null configuration or
            // null Details throws EasyDirectException instead of NullReferenceException.
            ContractChecks.Requires<EasyDirectException>(instrumentConfigurationDto != null, "instrumentConfigurationDto is null");
            ContractChecks.Requires<EasyDirectException>(instrumentConfigurationDto.Details != null, "instrumentConfigurationDto.Details is null");
            this.CurrentConnectionState = instrumentConfigurationDto.Details.CurrentConnectionState;
            this.InstrumentData = instrumentConfigurationDto.Details.InstrumentData;
            this.InstrumentType = instrumentConfigurationDto.Details.InstrumentType;
            // The indexed label is supplied by the caller, not derived here, and is not checked
            // for null.
            this.InstrumentTypeWithIndex = instrumentTypeWithIndex;
            this.InstrumentSoftwareVersion = instrumentConfigurationDto.Details.InstrumentSoftwareVersion;
            this.SerialNumber = instrumentConfigurationDto.Details.SerialNumber;
            // Assigned through the field, so no change notification is raised for the id during
            // construction.
            this.instrumentId = instrumentConfigurationDto.InstrumentId;
            this.InstrumentFriendlyName = instrumentConfigurationDto.Details.InstrumentFriendlyName;
        }

        public string InstrumentTypeWithIndex
        {
            get { return _instrumentTypeWithIndex; }
            set
            {
                _instrumentTypeWithIndex = value;
                // Notifies on every set, even when the value is unchanged.
                OnPropertyChanged("InstrumentTypeWithIndex");
            }
        }

        public Guid InstrumentId
        {
            get => instrumentId; set                                                                                                            {
                instrumentId = value;
                OnPropertyChanged("InstrumentTypeWithIndex");
            }
        }

        /// <summary>
        /// IR-480 - Gets or sets whether the instrument fimrware version is supported by EDpH
        /// </summary>
        public bool IsFirmwareSupported
        {
            get { return isFirmwareSupported; }
            set { isFirmwareSupported= value;  OnPropertyChanged("IsFirmwareSupported"); }
        }

        /// <summary>
        /// IR-480 - Gets or sets the message to display for a given instrument for firmware issues
        /// </summary>
        public string FirmwareWarningMessage
        {
            get {  return firmwareWarningMessage; }
            set { firmwareWarningMessage = value;  OnPropertyChanged("FirmwareWarningMessage"); }
        }
    }
}
