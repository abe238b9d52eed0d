using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.UI.Common.Configuration;

namespace EasyDirect.UI.PH.Configuration
{
    /// <summary>
    /// EasyDirectpH configuration class. Used to share configuration settings between Client and server.
    /// </summary>
    [XmlRootAttribute]
    public class EasyDirectpHConfiguration : IDisposable
    {
        /// <summary>
        /// One shared instance, loaded lazily on first access and saved when an instance is
        /// disposed.
        /// </summary>
        private static EasyDirectpHConfiguration instance;

        private bool disposed;

        /// <summary>
        /// The file lives under the private folder in "Data\EasyDirectpHConfiguration.xml" and is
        /// resolved once, when the type is first used.
        /// </summary>
        private static readonly string ConfigFile = ConfigurationHelper.PrivateFolder + @"\" + @"Data\EasyDirectpHConfiguration.xml";

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectpHConfiguration"/> class.
        /// </summary>
        public EasyDirectpHConfiguration()
        {
            // The constructor also runs during deserialization, so reading the settings makes sure
            // the data and export folders exist.
            var path = Path.GetDirectoryName(ConfigFile);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (!Directory.Exists(ConfigurationHelper.ExportFolder))
            {
                Directory.CreateDirectory(ConfigurationHelper.ExportFolder);
            }
        }

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static EasyDirectpHConfiguration Instance => GetInstance();

        /// <summary>
        /// Gets or sets a value indicating whether project folders shall be shown.
        /// </summary>
        [XmlElement]
        public bool ReleaseVersion { get; set; }

        /// <summary>
        /// Gets or sets the DefaultLayout.
        /// </summary>
        [XmlElement]
        public Layouts DefaultLayouts { get; set; }

        /// <summary>
        /// Gets or sets the DefaultPrintLayout.
        /// </summary>
        [XmlElement]
        public PrintLayout DefaultPrintLayouts { get; set; }

        /// <summary>
        /// Gets or sets the update server url.
        /// </summary>
        [XmlElement]
        public string UpdateServerUrl { get; set; }

        /// <summary>
        /// Gets or sets the test update server url.
        /// </summary>
        [XmlElement]
        public string TestUpdateServerUrl { get; set; }

        /// <summary>
        /// If no file exists a default instance is created, so the exception below is reached only
        /// if deserialization leaves the instance null.
        /// </summary>
        private static EasyDirectpHConfiguration GetInstance()
        {
            if (instance == null)
            {
                DeSerializeConfig();
            }

            if (instance == null)
            {
                throw new EasyDirectException("Missing configuration xml file.", new FileNotFoundException("Missing configuration xml file ", ConfigFile));
            }

            return instance;
        }

        /// <summary>
        /// Serialize the configuration to the configuration xml file.
        /// </summary>
        public static void SerializeConfig()
        {
            EasyDirectException exception = null;

            // Nothing is written until the instance has been loaded or created.
            if (instance != null)
            {
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(EasyDirectpHConfiguration));
                    // Passing a null encoding writes UTF-8. The writer is closed only on success,
                    // so if Serialize throws the file handle stays open until collected.
                    var xmlTextWriter = new XmlTextWriter(ConfigFile, null);
                    xmlTextWriter.Formatting = Formatting.Indented;

                    xmlSerializer.Serialize(xmlTextWriter, instance);
                    xmlTextWriter.Close();
                }
                catch (InvalidOperationException e)
                {
                    exception = new EasyDirectException("An error occurred during serialization of config xml " + "\"" + ConfigFile + "\". " + (e.InnerException != null ? e.InnerException.Message : string.Empty), e);
                }

                if (exception != null)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Deserialize the configuration to the configuration xml file.
        /// </summary>
        public static void DeSerializeConfig()
        {
            try
            {
                if (File.Exists(ConfigFile))
                {
                    var xmlSerializer = new XmlSerializer(typeof(EasyDirectpHConfiguration));

                    // Parse the file and desearialize it into the object
                    var settings = new XmlReaderSettings { XmlResolver = null };

                    using (var reader = XmlReader.Create(ConfigFile, settings))
                    {
                        instance = (EasyDirectpHConfiguration)xmlSerializer.Deserialize(reader);
                    }
                }
                else
                {
                    // A missing file gives a default instance with every property at its default
                    // value. It is written out only on a later SerializeConfig.
                    instance = new EasyDirectpHConfiguration();
                }
            }
            catch (InvalidOperationException e)
            {
                throw new EasyDirectException("An error occurred during deserialization of xml " + "\"" + ConfigFile + "\". " + (e.InnerException != null ? e.InnerException.Message : string.Empty), e);
            }
        }

        /// <summary>
        /// Disposing any instance, not only the shared one, serializes the shared instance. The
        /// finalizer path never writes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && instance != null)
                {
                    SerializeConfig();
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Dispose the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EasyDirectpHConfiguration()
        {
            Dispose(false);
        }
    }
}
