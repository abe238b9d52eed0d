namespace EasyDirect.Common.Helpers
{
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Helper class for Xml file operations.
    /// </summary>
    public static class XmlSerializationHelper     
    {        
        /// <summary>
        /// Read the XML document.
        /// </summary>
        /// <param name="xmlFilePath">The XML file path.</param>
        /// <returns>An XmlDocument.</returns>
        [SuppressMessage("Microsoft.Security", "CA5391:UseAntiCsrfTokensInAspNetMvcApplications", Justification = "This method enables the XML's Read.")]
        public static XmlDocument ReadXmlDocument(string xmlFilePath)
        {
            // A null resolver stops DTDs and external entities from being fetched while loading.
            XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };

            // Refer to http://msdn.microsoft.com/en-us/library/system.io.file.readalltext
            // for more information about possible exceptions related to FileStream class.
            using (FileStream fileStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                StreamReader streamReader = new StreamReader(fileStream);
                // The reader needs its own null resolver; the document setting alone does not
                // govern a supplied XmlReader.
                XmlReaderSettings xmlReaderSettings = new XmlReaderSettings { XmlResolver = null };   // Disable resolution of external resources:
                using (XmlReader xmlReader = XmlReader.Create(streamReader, xmlReaderSettings))
                {
                    xmlDocument.Load(xmlReader);
                    return xmlDocument;
                }
            }
        }       
    }
}
