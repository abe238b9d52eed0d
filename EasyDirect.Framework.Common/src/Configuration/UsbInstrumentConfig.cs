namespace EasyDirect.Framework.Common.Configuration
{
    #region using statements

    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using EasyDirect.Common.Configuration;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;

	#endregion

	/// <summary>
	/// Usb configuration class.
	/// </summary>
	public class UsbConfig
	{
		#region Items Properties

		/// <summary>
		/// Gets or sets vendor id
		/// </summary>
		[XmlAttribute]
		public string VendorId { get; set; }

		/// <summary>
		/// Gets or sets product id
		/// </summary>
		[XmlAttribute]
		public string ProductId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether gets or sets configuration value for automatic detection
		/// or sets the configuration value for automatic detection.
		/// </summary>
		[XmlAttribute]
		public bool AutoDetection { get; set; }

		#endregion
	}

    /// <summary>
    /// Class that contains the users application settings
    /// </summary>
    [XmlRoot]
    public class UsbInstrumentConfig
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static UsbInstrumentConfig instance = null;

        #region Items Properties

        /// <summary>
        /// Gets or sets instrument type
        /// </summary>
        [XmlAttribute]
        public InstrumentType InstrumentType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets configuration value for automatic detection
        /// or sets the configuration value for automatic detection.
        /// </summary>
        [XmlAttribute]
        public bool AutoDetection { get; set; }

        /// <summary>
        /// Gets or sets UsbHid device
        /// </summary>
        [XmlElement]
        public Collection<UsbConfig> UsbHid { get; set; }

        /// <summary>
        /// Gets or sets Cdc Usb device
        /// </summary>
        [XmlElement]
        public Collection<UsbConfig> UsbCdc { get; set; }

        #endregion

        #region DeSerializeConfig

        /// <summary>
        /// DeSerializes the specified xml file
        /// </summary>
        /// <param name="xmlFile">xml path</param>
        /// <returns> returns serialization instance </returns>
        private static UsbInstrumentConfig DeSerializeConfig(string xmlFile)
        {
            // A null path skips loading and returns null, which GetInstance turns into a missing
            // file error.
            UsbInstrumentConfig returnDetails = null;
            try
            {
                if (xmlFile != null)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(UsbInstrumentConfig));
                    string filename = xmlFile;
                    XmlReaderSettings settings = new XmlReaderSettings();  // Resolving Xml initialization warning.
                    // A null resolver stops the reader from fetching external DTDs or entities
                    // referenced in the file.
                    settings.XmlResolver = null; // Resolving Xml initialization warning.

                    using (XmlReader reader = XmlReader.Create(filename, settings))
                    {
                        // XmlSerializer wraps parse and content errors in
                        // InvalidOperationException, caught below.
                        returnDetails = (UsbInstrumentConfig)serializer.Deserialize(reader);
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                // The inner exception carries the actual XML problem, so its message is added to
                // the text.
                throw new EasyDirectException("An error occurred during deserialization of xml \"" + xmlFile + "\". " + (exception.InnerException != null ? exception.InnerException.Message : string.Empty), exception);
            }

            return returnDetails;
        }

        #endregion

        #region GetInstance

        /// <summary>
        /// Gets the UsbInstrumentConfig instance by DeSerializing xml configuration file.
        /// </summary>
        /// <param name="xmlFile">specified xml file</param>
        /// <returns> returns singleton instance </returns>
        public static UsbInstrumentConfig GetInstance(string xmlFile)
        {
            // The first successfully loaded file is cached for the process; later calls ignore
            // their xmlFile argument.
            if (instance == null)
            {
                instance = DeSerializeConfig(xmlFile);
            }

            // Throw error if instance is null
            if (instance == null)
            {
                // Nothing is cached on failure, so a later call with a valid path can still load
                // the configuration.
                throw new EasyDirectException(@"Missing configuration xml file.", new FileNotFoundException("Missing configuration xml file " + xmlFile, ConfigurationHelper.UsbInstrumentsConfigXml));
            }

            return instance;
        }

        #endregion
    }
}
