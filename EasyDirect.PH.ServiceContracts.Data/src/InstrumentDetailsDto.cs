using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds the instrument details.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstrumentDetailsDto : INotifyPropertyChanged
    {
        private string instrumentFriendlyName;
        private ConnectionStates currentConnectionState;
        private string serialNumber;
        private string instrumentType;
        private string instrumentData;
        private string instrumentSoftwareVersion;

        /// <summary>
        /// Gets or sets the current connection state associated with instrument.
        /// </summary>
        [DataMember]
        public ConnectionStates CurrentConnectionState
        {
            get => currentConnectionState;
            set
            {
                currentConnectionState = value;
                // Every setter raises PropertyChanged without checking for equality, so
                // re-assigning the same connection state still refreshes bound screens.
                OnPropertyChanged(nameof(CurrentConnectionState));
            }
        }

        /// <summary>
        /// Gets or sets the serial number of an instrument.
        /// </summary>
        [DataMember]
        public string SerialNumber
        {
            get => serialNumber;
            set
            {
                serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }

        /// <summary>
        /// Gets or sets the instrument type.
        /// </summary>
        [DataMember]
        public string InstrumentType
        {
            get => instrumentType;
            set
            {
                instrumentType = value;
                OnPropertyChanged(nameof(InstrumentType));
            }
        }

        /// <summary>
        /// Gets or sets the data sent form an instrument.
        /// </summary>
        [DataMember]
        public string InstrumentData
        {
            get => instrumentData;
            set
            {
                instrumentData = value;
                // Values are kept as raw strings, exactly as the instrument supplied them. No
                // parsing or trimming is done here.
                OnPropertyChanged(nameof(InstrumentData));
            }
        }

        /// <summary>
        /// Gets or sets the friendly name of an instrument.
        /// </summary>
        [DataMember]
        public string InstrumentFriendlyName
        {
            get => instrumentFriendlyName;
            set
            {
                instrumentFriendlyName = value;
                OnPropertyChanged(nameof(InstrumentFriendlyName));
            }
        }

        /// <summary>
        /// Gets or sets the software version of an instrument.
        /// </summary>
        [DataMember]
        public string InstrumentSoftwareVersion
        {
            get => instrumentSoftwareVersion;
            set
            {
                instrumentSoftwareVersion = value;
                OnPropertyChanged(nameof(InstrumentSoftwareVersion));
            }
        }

        /// <summary>
        /// The event which is triggered when property gets changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies once the property gets changed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is invoked on the thread that performs the set. UI bindings may need the
            // set to happen on the UI thread.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
