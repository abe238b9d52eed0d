using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;

namespace EasyDirect.UI.PH.Configuration
{
    /// <summary>
    /// EasyDirectpH supported firmwares class. Used to share configuration settings between Client and server.
    /// </summary>
    [XmlRoot("EasyDirectpHFirmwares")]
    public class EasyDirectpHSupportedFirmwares : IDisposable
    {
        private static EasyDirectpHSupportedFirmwares instance;

        private bool disposed;

        /// <summary>
        /// The firmware list lives under the private folder in
        /// "Data\EasyDirectpHSupportedFirmwares.xml".
        /// </summary>
        private static readonly string ConfigFile = ConfigurationHelper.PrivateFolder + @"\" + @"Data\EasyDirectpHSupportedFirmwares.xml";

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectpHSupportedFirmwares"/> class.
        /// </summary>
        public EasyDirectpHSupportedFirmwares()
        {
            // The constructor also runs during deserialization and makes sure the data folder
            // exists.
            var path = Path.GetDirectoryName(ConfigFile);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static EasyDirectpHSupportedFirmwares Instance => GetInstance();

        /// <summary>
        /// Gets or sets a value for instruments supported firmware collection.
        /// </summary>
        [XmlElement]
        public ObservableCollection<SupportedInstruments> Instrument { get; set; }

        /// <summary>
        /// A missing file gives an instance whose Instrument collection is null, so callers must
        /// handle a null list.
        /// </summary>
        private static EasyDirectpHSupportedFirmwares GetInstance()
        {
            if (instance == null)
            {
                DeSerializeConfig();
            }

            // Reached only if deserialization leaves the instance null, since a missing file
            // already yields a default instance.
            if (instance == null)
            {
                throw new EasyDirectException("Missing configuration xml file.", new FileNotFoundException("Missing configuration xml file ", ConfigFile));
            }

            return instance;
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
                    var xmlSerializer = new XmlSerializer(typeof(EasyDirectpHSupportedFirmwares));
                    using (TextReader tw = new StreamReader(ConfigFile))
                    {
                        // Parse the file and desearialize it into the object
                        var settings = new XmlReaderSettings { XmlResolver = null };

                        using (var reader = XmlReader.Create(tw, settings))
                        {
                            instance = (EasyDirectpHSupportedFirmwares) xmlSerializer.Deserialize(reader);
                        }
                    }
                }
                else
                {
                    instance = new EasyDirectpHSupportedFirmwares();
                }
            }
            catch (InvalidOperationException e)
            {
                throw new EasyDirectException("An error occurred during deserialization of xml " + "\"" + ConfigFile + "\". " + (e.InnerException != null ? e.InnerException.Message : string.Empty), e);
            }
        }

        /// <summary>
        /// Disposal only marks the object as disposed. Unlike the configuration class, it never
        /// writes the file.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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

        ~EasyDirectpHSupportedFirmwares()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Class that holds information about supported firmware versions.
    /// </summary>
    public class SupportedFirmwares
    {
        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the MajorVersion.
        /// </summary>
        [XmlAttribute]
        public int MajorVersion { get; set; }

        /// <summary>
        /// Gets or sets the minorVersion.
        /// </summary>
        [XmlAttribute]
        public int MinorVersion { get; set; }
    }

    /// <summary>
    /// Class that holds information about supported instruments and firmware versions.
    /// </summary>
    public class SupportedInstruments
    {
        /// <summary>
        /// Gets or sets the instrument type.
        /// </summary>
        [XmlAttribute]
        public string InstrumentType { get; set; }

        /// <summary>
        /// Gets or sets a collection of supported firmware items.
        /// </summary>
        [XmlElement]
        public ObservableCollection<SupportedFirmwares> Firmware { get; set; }
    }
}
