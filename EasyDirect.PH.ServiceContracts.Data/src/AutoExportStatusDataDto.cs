using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds Auto Export status information
    /// </summary>
    [DataContract]
    public class AutoExportStatusDataDto : INotifyPropertyChanged
    {
        private Guid instrumentId;
        private AutoExportStatus autoExportStatus;
        private DateTime? lastExportTime;
        private string instrumentName;
        private List<AutoExportStatusMessageDetail> statusMessageList;

        /// <summary>
        /// Gets or sets the instrument id.
        /// </summary>
        [DataMember]
        public Guid InstrumentId
        {
            get => instrumentId;
            set
            {
                instrumentId = value;
                OnPropertyChanged(nameof(InstrumentId));
            }
        }

        /// <summary>
        /// Gets or sets the Auto export status.
        /// </summary>
        [DataMember]
        public AutoExportStatus AutoExportStatus
        {
            get => autoExportStatus;
            set
            {
                autoExportStatus = value;
                OnPropertyChanged(nameof(AutoExportStatus));
            }
        }

        /// <summary>
        /// Gets or sets the last Auto export time.
        /// </summary>
        [DataMember]
        public DateTime? LastExportTime
        {
            get => lastExportTime;
            set
            {
                // Null stands for no recorded export, so consumers must check HasValue before
                // formatting.
                lastExportTime = value;
                OnPropertyChanged(nameof(LastExportTime));
            }
        }

        /// <summary>
        /// Gets or sets the instrument name.
        /// </summary>
        [DataMember]
        public string InstrumentName
        {
            get => instrumentName;
            set
            {
                instrumentName = value;
                OnPropertyChanged(nameof(InstrumentName));
            }
        }

        /// <summary>
        /// List of status messages of each instrument.
        /// </summary>
        [DataMember]
        public List<AutoExportStatusMessageDetail> StatusMessageList
        {
            get => statusMessageList;
            set
            {
                // Replacing the list raises PropertyChanged, but adding to or removing from the
                // existing List raises nothing, so screens bound to it do not see in-place edits.
                statusMessageList = value;
                OnPropertyChanged(nameof(StatusMessageList));
            }
        }

        /// <summary>
        /// The event which is triggered when property gets changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies once the property gets changed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // PropertyChanged carries no DataMember attribute, so subscribers do not travel with
            // the serialized object.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
