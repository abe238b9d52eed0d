namespace EasyDirect.Common.Configuration
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using Exceptions;
    using Logging;

    /// <summary>
    /// Helper class to save settings that are used acros the application.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// These names form the folder paths, so changing one moves the data, log, update and
        /// export locations for existing installs.
        /// </summary>
        private const string CompanyFolderName = @"PelnoTro";
        private const string ApplicationFolderName = @"EasyDirect pH";
        private const string LogFolderName = @"Logging";
        private const string DataFolderName = @"Data";
        private const string HelpFolderName = @"Help";
        private const string ExportFolderName = @"Export";
        private const string UpdateFolderName = @"Update";

        /// <summary>
        /// Initializes static members of the <see cref="ConfigurationHelper" /> class.
        /// </summary>
        /// <remarks>
        /// Explicit static constructor to tell C# compiler
        /// not to mark type as beforefieldinit
        /// </remarks>
        static ConfigurationHelper()
        {
        }

        /// <summary>
        /// Gets or sets the date time pattern.
        /// </summary>
        /// <value>The date time pattern.</value>
        public static string DateTimePattern
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets current date pattern.
        /// </summary>
        /// <value>The date pattern.</value>
        public static string DatePattern
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets current time pattern.
        /// </summary>
        /// <value>The time pattern.</value>
        public static string TimePattern
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the application usage folder.
        /// </summary>
        /// <value>The application usage folder.</value>
        public static string ApplicationUsageFolder
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", CompanyFolderName, ApplicationFolderName);
            }
        }

        /// <summary>
        /// Gets the public usage folder: C:\Users\Public\PelnoTro\EasyDirect pH
        /// </summary>
        /// <value>The public usage folder.</value>
        public static string PublicFolder
        {
            get
            {
                // If the Public environment variable is unset, the result starts with a backslash
                // and resolves from the root of the current drive.
                string publicFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Environment.GetEnvironmentVariable("Public"), ApplicationUsageFolder);
                // Every read of this property checks, and if needed creates, the directory, so
                // reading it has a file-system side effect.
                if (!Directory.Exists(publicFolder))
                {
                    Directory.CreateDirectory(publicFolder);
                }

                return publicFolder;
            }
        }

        /// <summary>
        /// Gets the private usage folder of the entry assembly and its used addins
        /// </summary>
        /// <value>The private folder.</value>
        public static string PrivateFolder
        {
            get
            {
                // This is the folder of the assembly that holds this class, not of the entry
                // executable.
                string privateFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!Directory.Exists(privateFolder))
                {
                    Directory.CreateDirectory(privateFolder);
                }

                return privateFolder;
            }
        }

        /// <summary>
        /// Gets the log folder.
        /// </summary>
        /// <value>The log folder.</value>
        public static string LoggingFolder
        {
            get
            {
                string logFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", PublicFolder, LogFolderName);
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }

                return logFolder;
            }
        }

        /// <summary>
        /// Gets the configuration file.
        /// </summary>
        /// <value>The configuration file. Example: path/appname.log4Net.</value>
        public static FileInfo LoggingConfigurationFile
        {
            get
            {
                // If the setting is absent or blank, the default file name is used.
                string loggingFile = ConfigurationManager.AppSettings.Get("LoggingConfigurationFile");
                if (string.IsNullOrWhiteSpace(loggingFile))
                {
                    loggingFile = "LoggingConfiguration.log4Net";
                }

                // A relative name is first resolved against the current working directory.
                if (File.Exists(loggingFile))
                {
                    return new FileInfo(loggingFile);
                }
                else
                {
                    // Otherwise get the directory from the entry assembly location
                    Assembly entryAssembly = Assembly.GetEntryAssembly();
                    // GetEntryAssembly is null when the code is called from unmanaged code, so the
                    // bare name is returned unchecked.
                    if (entryAssembly == null)
                    {
                        return new FileInfo(loggingFile);
                    }

                    // The returned FileInfo may point to a file that does not exist. Callers must
                    // check for that themselves.
                    return new FileInfo(string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Path.GetDirectoryName(entryAssembly.Location), loggingFile));
                }
            }
        }

        /// <summary>
        /// Gets the folder where all static application data is located.
        /// </summary>
        /// <value>The data folder.</value>
        public static string DataFolder
        {
            get
            {
                string dataFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", PrivateFolder, DataFolderName);
                if (!Directory.Exists(dataFolder))
                {
                    Directory.CreateDirectory(dataFolder);
                }

                return dataFolder;
            }
        }

        /// <summary>
        /// Gets the folder where the help files are located.
        /// </summary>
        /// <value>the help folder</value>
        public static string HelpFolder
        {
            get
            {
                string helpFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", PrivateFolder, HelpFolderName);
                if (!Directory.Exists(helpFolder))
                {
                    Directory.CreateDirectory(helpFolder);
                }

                return helpFolder;
            }
        }

        /// <summary>
        /// Gets the folder where update files are saved
        /// </summary>
        /// <value>The update folder.</value>
        public static string UpdateFolder
        {
            get
            {
                string updateFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", PublicFolder, UpdateFolderName);

                if (!Directory.Exists(updateFolder))
                {
                    Directory.CreateDirectory(updateFolder);
                }

                return updateFolder;
            }
        }

        /// <summary>
        /// Gets the folder where auto export files are saved
        /// </summary>
        public static string ExportFolder
        {
            get
            {
                // Unlike the other folder properties, this one does not create the Export
                // directory.
                return PublicFolder + @"\" + ExportFolderName;
            }
        }

        /// <summary>
        /// Gets the path of the USB instruments configuration file in the data folder
        /// </summary>
        public static string UsbInstrumentsConfigXml
        {
            get
            {
                // Reading DataFolder creates the Data directory if needed, but the XML file itself
                // is not created.
                return Path.Combine(DataFolder, "UsbInstrumentsConfig.xml");
            }
        }

        /// <summary>
        /// Gets the us english culture
        /// </summary>
        /// <value>The us english culture.</value>
        public static CultureInfo ApplicationEngilshUsCulture
        {
            get
            {
                // A new instance is built on every call, so changing its number format does not
                // affect any shared culture. For example, 1234.5 formats as "1234.5".
                CultureInfo englishUsculture = new CultureInfo("en-US");

                // We need to change number decimal seperator to "." and group seperator to string.Empty
                englishUsculture.NumberFormat.NumberDecimalSeparator = ".";
                englishUsculture.NumberFormat.NumberGroupSeparator = string.Empty;
                return englishUsculture;
            }
        }

        /// <summary>
        /// Gets the application's default culture.
        /// </summary>
        /// <value>The default culture.</value>
        public static CultureInfo ApplicationDefaultCulture
        {
            get
            {
                // The neutral "en" culture gets the same separators, so numbers written with
                // either culture read back the same.
                CultureInfo englishUsculture = new CultureInfo("en");

                // We need to change number decimal seperator to "." and group seperator to string.Empty
                englishUsculture.NumberFormat.NumberDecimalSeparator = ".";
                englishUsculture.NumberFormat.NumberGroupSeparator = string.Empty;
                return englishUsculture;
            }
        }
    }
}
