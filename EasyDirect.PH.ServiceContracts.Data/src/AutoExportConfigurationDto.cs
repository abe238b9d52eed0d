using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds the Auto export configuration for an instrument
    /// </summary>
    [DataContract]
    public class AutoExportConfigurationDto : INotifyPropertyChanged
    {
        private int autoExportId;
        private Guid instrumentId;
        private bool isAutoExportEnabled;
        private AutoScheduleModes autoExportScheduleMode;
        private int exportDuration;
        private DateTime startTime;
        private DateTime? lastExportedTime;
        private ExportType exportFileFormat;
        private DelimiterTypes delimiter;
        private string exportPath;
        private string autoExportPrefix;

        /// <summary>
        /// Gets or sets the id of the Auto export configuration.
        /// </summary>
        [DataMember]
        public int AutoExportId
        {
            get => autoExportId;
            set
            {
                autoExportId = value;
                // Every setter raises PropertyChanged, even when the new value equals the old one,
                // so bound screens refresh on every assignment.
                OnPropertyChanged(nameof(AutoExportId));
            }
        }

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
        /// Gets or sets if the Auto export feature is enabled for the instrument.
        /// </summary>
        [DataMember]
        public bool IsAutoExportEnabled
        {
            get => isAutoExportEnabled;
            set
            {
                isAutoExportEnabled = value;
                OnPropertyChanged(nameof(IsAutoExportEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the schedule time mode of Auto export.
        /// </summary>
        [DataMember]
        public AutoScheduleModes AutoExportScheduleMode
        {
            get => autoExportScheduleMode;
            set
            {
                autoExportScheduleMode = value;
                OnPropertyChanged(nameof(AutoExportScheduleMode));
            }
        }

        /// <summary>
        /// Gets or sets the duration
        /// </summary>
        [DataMember]
        public int ExportDuration
        {
            get => exportDuration;
            set
            {
                // The unit of this value is not fixed by this class. It is stored and raised as
                // given, with no range check, so zero or negative values pass through unchanged.
                exportDuration = value;
                OnPropertyChanged(nameof(ExportDuration));
            }
        }

        /// <summary>
        /// Gets or sets the last exported time.
        /// </summary>
        [DataMember]
        public DateTime? LastExportedTime
        {
            get => lastExportedTime;
            set
            {
                // Null means no export has happened yet. Bindings must handle a missing value
                // rather than a default DateTime.
                lastExportedTime = value;
                OnPropertyChanged(nameof(LastExportedTime));
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        [DataMember]
        public DateTime StartTime
        {
            get => startTime;
            set
            {
                // StartTime is not nullable, so an unset configuration carries DateTime.MinValue
                // instead of null.
                startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        /// <summary>
        /// Gets or sets the export file format.
        /// </summary>
        [DataMember]
        public ExportType ExportFileFormat
        {
            get => exportFileFormat;
            set
            {
                exportFileFormat = value;
                OnPropertyChanged(nameof(ExportFileFormat));
            }
        }

        /// <summary>
        /// Gets or sets the delimiter Type.
        /// </summary>
        [DataMember]
        public DelimiterTypes DelimiterType
        {
            get => delimiter;
            set
            {
                // The backing field name differs from the property name. Only the property carries
                // DataMember, so the serialized name is DelimiterType.
                delimiter = value;
                OnPropertyChanged(nameof(DelimiterType));
            }
        }

        /// <summary>
        /// Gets or sets the export path.
        /// </summary>
        [DataMember]
        public string ExportPath
        {
            get => exportPath;
            set
            {
                // The path is stored as given without validation. Null, empty or nonexistent paths
                // are accepted here.
                exportPath = value;
                OnPropertyChanged(nameof(ExportPath));
            }
        }

        /// <summary>
        /// Gets or sets the exported file prefix.
        /// </summary>
        [DataMember]
        public string AutoExportPrefix
        {
            get => autoExportPrefix;
            set
            {
                autoExportPrefix = value;
                OnPropertyChanged(nameof(AutoExportPrefix));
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
            // The null-conditional call skips raising when no handler is attached. The event
            // carries no DataMember attribute, so handlers are not serialized and are lost on
            // deserialization.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
