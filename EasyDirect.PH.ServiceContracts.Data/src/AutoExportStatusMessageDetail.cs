using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using EasyDirect.Common.Configuration;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds the Auto status information of an instrument
    /// </summary>
    [DataContract]
    public class AutoExportStatusMessageDetail : INotifyPropertyChanged
    {
        private string statusMessage;
        private bool isFailed;
        private DateTime? lastExportDateTime;

        /// <summary>
        /// Gets or sets the status message.
        /// </summary>
        [DataMember]
        public string StatusMessage
        {
            get => statusMessage;
            set
            {
                statusMessage = value;
                OnPropertyChanged(nameof(StatusMessage));
            }
        }

        /// <summary>
        /// Gets or sets the IsFailure.
        /// </summary>
        [DataMember]
        public bool IsFailed
        {
            get => isFailed;
            set
            {
                isFailed = value;
                // Changing IsFailed or LastExportDateTime raises no notification for
                // LastExportDateTimeString, so a bound display of that string does not refresh by
                // itself.
                OnPropertyChanged(nameof(IsFailed));
            }
        }

        /// <summary>
        /// Gets or sets the last export time.
        /// </summary>
        [DataMember]
        public DateTime? LastExportDateTime
        {
            get => lastExportDateTime;
            set
            {
                lastExportDateTime = value;
                OnPropertyChanged(nameof(LastExportDateTime));
            }
        }

        /// <summary>
        /// Gets last export time string.
        /// </summary>
        public string LastExportDateTimeString
        {
            get
            {
                // A failed export with no time shows "---". A successful one with no time returns
                // null, so the display is left empty.
                if(this.isFailed && !LastExportDateTime.HasValue)
                {
                    return "---";
                }
                // Formatting uses the shared pattern with the current UI culture. For example, the
                // same time may render with a different month name or separator on another
                // machine's locale.
                return LastExportDateTime?.ToString(ConfigurationHelper.DateTimePattern, System.Globalization.CultureInfo.CurrentCulture);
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
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
