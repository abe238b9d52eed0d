using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Common.Enums;

namespace EasyDirect.UI.Common.Configuration
{
    /// <summary>
    /// Represents configuration class with all the configuration parameters set in the EasyDirect.pH settings menu.
    /// </summary>
    [XmlRoot]
    public class EasyDirectpHUsersConfiguration : IDisposable
    {
        /// <summary>
        /// Fixed per-machine path below the public folder; every instance and the static methods
        /// share this one file.
        /// </summary>
        private static readonly string ConfigFile = ConfigurationHelper.PublicFolder + @"\Config\EasyDirectpHUsersConfiguration.xml";

        /// <summary>
        /// Process-wide singleton, filled lazily by GetInstance or DeSerializeConfig; it is
        /// replaced on each deserialization.
        /// </summary>
        private static EasyDirectpHUsersConfiguration instance;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectpHUsersConfiguration" /> class.
        /// </summary>
        public EasyDirectpHUsersConfiguration()
        {
            // The folder is created in the constructor because XmlSerializer also calls this
            // constructor during deserialization, so the folder exists before any save.
            string filepath = Path.GetDirectoryName(ConfigFile);
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath); //// this will also create the PublicFolder.
            }

            FilterConfiguration = new FilterConfiguration();
            OptionsConfiguration = new OptionsConfiguration();
            UserLayouts = new Layouts();
            // Lists start empty so code that adds items never meets null on a fresh configuration.
            UserLayouts.GridLayouts = new List<FileItem>();
            SelectedLayout = new Layouts();
            SelectedLayout.GridLayouts = new List<FileItem>();
            
            UserPrintLayouts = new PrintLayout();
            UserPrintLayouts.PrintLayouts = new List<PrintSettingsFileItem>();
        }

        /// <summary>
        /// Gets EasyDirectpHUsersConfiguration instance.
        /// </summary>
        public static EasyDirectpHUsersConfiguration Instance
        {
            get
            {
                // Each access may trigger deserialization, which can read from disk or throw.
                return GetInstance();
            }
        }
        
        /// <summary>
        /// Gets or sets the filter configuration.
        /// </summary>
        /// <value>
        /// The filter configuration.
        /// </value>
        [XmlElement]
        public FilterConfiguration FilterConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the options configuration.
        /// </summary>
        /// <value>
        /// The options configuration.
        /// </value>
        [XmlElement]
        public OptionsConfiguration OptionsConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the last date when the updates were checked.
        /// </summary>
        /// <value>
        /// The update.
        /// </value>
        [XmlElement]
        public string LastUpdateCheckDate { get; set; }

        /// <summary>
        /// Gets or sets the user layouts
        /// contains all default layouts under DefaultLayout folder (GridLayouts) 
        /// all user layouts created (GridLayout).
        /// </summary>
        /// <value>
        /// The user layouts.
        /// </value>
        [XmlElement]
        public Layouts UserLayouts { get; set; }

        /// <summary>
        /// Gets or sets the selected layout.
        /// </summary>
        /// <value>
        /// The selected layout.
        /// </value>
        public Layouts SelectedLayout { get; set; }

        /// <summary>
        /// Gets or sets the user print layouts.
        /// </summary>
        /// <value>
        /// The user print layouts.
        /// </value>
        [XmlElement]
        public PrintLayout UserPrintLayouts { get; set; }

        /// <summary>
        /// Gets or sets the selected print layout.
        /// </summary>
        /// <value>
        /// The selected print layout.
        /// </value>
        public PrintSettingsFileItem SelectedPrintLayout { get; set; }

        #region Serialization/Deserialization

        /// <summary>
        /// Returns an instance of EasyDirectpHUsersConfiguration. It deserializes the class if it is necessary.
        /// </summary>
        /// <returns>An instance of <see cref="EasyDirectpHUsersConfiguration"/>.</returns>
        private static EasyDirectpHUsersConfiguration GetInstance()
        {
            // The file is read only on first use; later calls return the cached object.
            if (instance == null)
            {
                DeSerializeConfig();
            }

            // Reached only if deserialization assigned nothing.
            if (instance == null)
            {
                throw new EasyDirectException("Missing configuration xml file.", new FileNotFoundException("Missing configuration xml file ", ConfigFile));
            }

            return instance;
        }

        /// <summary>
        /// Gets the selected language.
        /// </summary>
        /// <returns>Selected language.</returns>
        private static string GetSelectedLanguage()
        {
            string installedLanguage;

            // Matched by the upper-case English name prefix of the OS install culture, e.g.
            // "German (Germany)" becomes "GERMAN (GERMANY)" and maps to de-DE.
            string installedLangNm = CultureInfo.InstalledUICulture.EnglishName.ToUpperInvariant();
            if (installedLangNm.StartsWith("GERMAN", StringComparison.Ordinal))
            {
                installedLanguage = "de-DE";
            }
            else if (installedLangNm.StartsWith("ENGLISH", StringComparison.Ordinal))
            {
                installedLanguage = "en";
            }
            else if (installedLangNm.StartsWith("SPANISH", StringComparison.Ordinal))
            {
                installedLanguage = "es-ES";
            }
            else if (installedLangNm.StartsWith("FRENCH", StringComparison.Ordinal))
            {
                installedLanguage = "fr-FR";
            }
            else if (installedLangNm.StartsWith("ITALIAN", StringComparison.Ordinal))
            {
                installedLanguage = "it-IT";
            }
            else if (installedLangNm.StartsWith("JAPANESE", StringComparison.Ordinal))
            {
                installedLanguage = "ja-JP";
            }
            else if (installedLangNm.StartsWith("KOREAN", StringComparison.Ordinal))
            {
                installedLanguage = "ko-KR";
            }
            else if (installedLangNm.StartsWith("POLISH", StringComparison.Ordinal))
            {
                installedLanguage = "pl-PL";
            }
            else if (installedLangNm.StartsWith("CHINESE", StringComparison.Ordinal))
            {
                installedLanguage = "zh-Hans";
            }
            else if (installedLangNm.StartsWith("RUSSIAN", StringComparison.Ordinal))
            {
                installedLanguage = "ru-RU";
            }
            else if (installedLangNm.StartsWith("PORTUGUESE", StringComparison.Ordinal))
            {
                installedLanguage = "pt-PT";
            }
            else if (installedLangNm.StartsWith("THAI", StringComparison.Ordinal))
            {
                installedLanguage = "th-TH";
            }
            else
            {
                // Any culture not listed falls back to English.
                installedLanguage = "en";
            }

            return installedLanguage;
        }

        /// <summary>
        /// Serializes the class to file.
        /// </summary>
        public static void SerializeConfig()
        {
            EasyDirectException ex = null;

            // only serialize if the instance exists.
            if (instance != null)
            {
                try
                {
                    var ser = new XmlSerializer(typeof(EasyDirectpHUsersConfiguration));
                    // Opening the writer overwrites the existing file before serialization starts.
                    var writer = new XmlTextWriter(ConfigFile, null) { Formatting = Formatting.Indented };

                    ser.Serialize(writer, instance);
                    writer.Close();
                }
                catch (InvalidOperationException e)
                {
                    ex = new EasyDirectException(
                        "An error occurred during serialization of config xml \"" + ConfigFile + "\". " + (e.InnerException != null ? e.InnerException.Message : string.Empty), e);
                }

                if (ex != null)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Deserializes the configuration from file.
        /// </summary>
        public static void DeSerializeConfig()
        {
            try
            {
                // Check if the file exists first.
                if (File.Exists(ConfigFile))
                {
                    var serializer = new XmlSerializer(typeof(EasyDirectpHUsersConfiguration));
                    using (TextReader reader = new StreamReader(ConfigFile))
                    {
                        var settings = new XmlReaderSettings
                        {
                            XmlResolver = null //// Secure XmlReaderSetting to avoid Xml based External Entity Attack.
                        };

                        using (XmlReader reader1 = XmlReader.Create(reader, settings))
                        {
                            instance = (EasyDirectpHUsersConfiguration)serializer.Deserialize(reader1);
                        }
                    }
                }
                else
                {
                    // Defaults live only in memory until SerializeConfig writes them.
                    InitializeDefaultValues();
                }
            }
            catch (InvalidOperationException e)
            {
                Logger.LogError(new EasyDirectException("An error occurred during deserialization of xml \"" + ConfigFile + "\". " + (e.InnerException != null ? e.InnerException.Message : string.Empty), e));

                // Since the XML got corrupted, let's initialize the config to default values.
                InitializeDefaultValues();
                Logger.LogInfo("Initialized the user config to default values as the file was corrupt.");
            }
        }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        private static void InitializeDefaultValues()
        {
            // Replaces any previously loaded instance; language, notifications and update checks
            // are set on top of the constructor defaults.
            instance = new EasyDirectpHUsersConfiguration();
            instance.OptionsConfiguration.SelectedLanguage = GetSelectedLanguage();
            instance.OptionsConfiguration.ShowNotifications = true;
            instance.OptionsConfiguration.CheckForUpdates = true;
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        /// <param name="disposing">true if the user called dispose, false if garbage collection called dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Disposing any instance writes the shared static instance, not necessarily
                    // this object.
                    if (instance != null)
                    {
                        SerializeConfig();
                    }
                }
            }

            // Set outside the check so repeated Dispose calls do nothing further.
            disposed = true;
        }

        /// <summary>
        /// This code added to properly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="EasyDirectpHUsersConfiguration" /> class.
        /// </summary>
        ~EasyDirectpHUsersConfiguration()
        {
            // The finalizer path never writes the file; only an explicit Dispose saves.
            Dispose(false);
        }
        #endregion
    }

    /// <summary>
    /// This object is for saving the file item details such as Name, Layout Type, Saved Path etc..
    /// </summary>
    public class FileItem
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        [XmlAttribute]
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the measurement mode.
        /// </summary>
        /// <value>
        /// The measurement mode.
        /// </value>
        [XmlAttribute]
        public MeasurementModes MeasurementMode { get; set; }

        /// <summary>
        /// Gets or sets the type of the measurement.
        /// </summary>
        /// <value>
        /// The type of the measurement.
        /// </value>
        [XmlAttribute]
        public MeasurementTypes MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets the type of the instrument.
        /// </summary>
        /// <value>
        /// The type of the instrument.
        /// </value>
        [XmlAttribute]
        public PhInstrumentType InstrumentType { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is default layout.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default layout; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute]
        public bool IsDefaultLayout { get; set; }
    }

    /// <summary>
    /// This object is for holding the filter configuration settings
    /// </summary>
    public class FilterConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterConfiguration"/> class.
        /// </summary>
        public FilterConfiguration()
        {
            FilterType = FilterTypes.None;
            FromDate = DateTime.Today;
            ToDate = DateTime.Today;
            // Default window for the last-number-of-days filter.
            NumberOfDays = 10;
        }

        /// <summary>
        /// Gets or sets the type of the filter.
        /// </summary>
        /// <value>
        /// The type of the filter.
        /// </value>
        [XmlElement]
        public FilterTypes FilterType { get; set; }

        /// <summary>
        /// Gets or sets from date.
        /// </summary>
        /// <value>
        /// From date.
        /// </value>
        [XmlElement]
        public DateTime FromDate { get; set; }

        /// <summary>
        /// Gets or sets the To date.
        /// </summary>
        /// <value>
        /// To date.
        /// </value>
        [XmlElement]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Gets or sets the number of days.
        /// </summary>
        /// <value>
        /// The number of days.
        /// </value>
        [XmlElement]
        public int NumberOfDays { get; set; }
    }

    /// <summary>
    /// This object contains all default and user saved grid layouts.
    /// </summary>
    public class Layouts
    {
        /// <summary>
        /// Gets or sets the grid layouts.
        /// </summary>
        /// <value>
        /// The grid layouts.
        /// </value>
        [XmlElement]
        public List<FileItem> GridLayouts { get; set; }
    }

    /// <summary>
    /// This object is for holding the options configuration settings
    /// </summary>
    public class OptionsConfiguration
    {
        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        /// <value>
        /// The selected language.
        /// </value>
        public string SelectedLanguage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show notifications].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show notifications]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNotifications { get; set; }

        /// <summary>
        /// Gets or sets the last update check date time.
        /// </summary>
        /// <value>
        /// The last update check date time.
        /// </value>
        public DateTime LastUpdateCheckDateTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to check for updates.
        /// </summary>
        /// <value>
        /// <c>true</c> if updates are checked; otherwise, <c>false</c>.
        /// </value>
        public bool CheckForUpdates { get; set; } = true;
    }

    /// <summary>
    /// PrintLayout class contains all user saved layout details. 
    /// This will be serialized to EasyDirectpHUsersConfiguration.xml file. 
    /// </summary>
    public class PrintLayout
    {
        /// <summary>
        /// Gets or sets the print layouts.
        /// </summary>
        /// <value>
        /// The print layouts.
        /// </value>
        [XmlElement]
        public List<PrintSettingsFileItem> PrintLayouts { get; set; }
    }

    /// <summary>
    /// Print Settings FileItem details
    /// </summary>
    public class PrintSettingsFileItem
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        [XmlAttribute]
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default layout.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default layout; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute]
        public bool IsDefaultLayout { get; set; }
    }
}
