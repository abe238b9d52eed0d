/*
 * Keeps ConfigurationHelper.DateTimePattern and DatePattern in an XML file under the public
 * folder, and loads them back into the same static properties. SaveAutoExportDateTimeFormat writes
 * the current pattern values into the file. If the file is missing, it creates the Config
 * directory and a new document; otherwise it overwrites the two existing nodes. Any failure while
 * saving is wrapped, logged and rethrown. ReadAutoExportDateTimeFormat changes the patterns only
 * when the file exists and holds a non-empty date-time format.
 */
namespace EasyDirect.Common.Configuration
{
    using System;
    using System.Globalization;
    using System.IO;
    using Exceptions;
    using Logging;

    /// <summary>
    /// Helper class to save auto export files. 
    /// </summary>
    public static class AutoExportDateTimeFormatHelper
    {
        private const string ExportConfigFolderName = @"Config";
        private const string ExportConfigFileName = @"EasyDirectpHAutoExportDateTime.xml";

        /// <summary>
        /// Gets the path of auto export config file path.
        /// </summary>
        public static string AutoExportConfigPath
        {
            get
            {
                // Each access reads PublicFolder, whose getter creates that folder when it is
                // absent. A public folder P gives P\Config\EasyDirectpHAutoExportDateTime.xml.
                return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\{2}", ConfigurationHelper.PublicFolder, ExportConfigFolderName, ExportConfigFileName);
            }
        }

        /// <summary>
        /// Saves the date and time config selection.
        /// </summary>
        public static void SaveAutoExportDateTimeFormat()
        {
            // The exception is kept in a variable and thrown after the try block, so the log call
            // runs once for any failure in it.
            EasyDirectException errorException = null;
            try
            {
                // Check if the directory exists
                string autoExportConfigPath = Path.GetDirectoryName(AutoExportConfigPath);
                // Path.GetDirectoryName can return null, so the null check comes before the
                // existence test.
                if (autoExportConfigPath != null && !Directory.Exists(autoExportConfigPath))
                {
                    Directory.CreateDirectory(autoExportConfigPath);
                }

                System.Xml.XmlDocument objFuncDoc = new System.Xml.XmlDocument();
                // With no resolver, loading the document does not fetch external entities or DTDs.
                objFuncDoc.XmlResolver = null;
                if (!File.Exists(AutoExportConfigPath))
                {
                    objFuncDoc.AppendChild(objFuncDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                    System.Xml.XmlNode parentNode = objFuncDoc.CreateElement("AutoExportConfiguration");
                    objFuncDoc.AppendChild(parentNode);

                    System.Xml.XmlNode dateTimeFormatNode = objFuncDoc.CreateElement("DateTimeFormat");
                    dateTimeFormatNode.InnerText = ConfigurationHelper.DateTimePattern;
                    parentNode.AppendChild(dateTimeFormatNode);

                    System.Xml.XmlNode dateFormatNode = objFuncDoc.CreateElement("DateFormat");
                    dateFormatNode.InnerText = ConfigurationHelper.DatePattern;
                    parentNode.AppendChild(dateFormatNode);
                }
                else
                {
                    objFuncDoc.Load(AutoExportConfigPath);
                    // If either node is missing, SelectSingleNode returns null and the assignment
                    // throws; the catch below then wraps that exception.
                    objFuncDoc.SelectSingleNode(@"//AutoExportConfiguration/DateTimeFormat").InnerText = ConfigurationHelper.DateTimePattern;
                    objFuncDoc.SelectSingleNode(@"//AutoExportConfiguration/DateFormat").InnerText = ConfigurationHelper.DatePattern;
                }
                // Both branches end here, so the whole document is rewritten in either case.
                objFuncDoc.Save(AutoExportConfigPath);
            }
            catch (Exception ex)
            {
                // Every exception type is wrapped, and the original is kept as the inner
                // exception.
                errorException = new EasyDirectException("!The server file is corrupt.", ex);
            }

            if (errorException != null)
            {
                // save it to the log file
                Logger.LogError(errorException);

                // then throw it again;
                throw errorException;
            }
        }

        /// <summary>
        /// Reads the date time format of auto export.
        /// </summary>
        public static void ReadAutoExportDateTimeFormat()
        {
            // With no file, both patterns keep their current values; exceptions from Load are not
            // caught here.
            if (File.Exists(AutoExportConfigPath))
            {
                System.Xml.XmlDocument objFuncDoc = new System.Xml.XmlDocument();
                objFuncDoc.XmlResolver = null;
                objFuncDoc.Load(AutoExportConfigPath);

                System.Xml.XmlNode selectSingleNode = objFuncDoc.SelectSingleNode(@"//AutoExportConfiguration/DateTimeFormat");
                // A missing node yields string.Empty instead of a null reference.
                string dateTimeFormat = selectSingleNode != null ? selectSingleNode.InnerText : string.Empty;
                selectSingleNode = objFuncDoc.SelectSingleNode(@"//AutoExportConfiguration/DateFormat");
                string dateFormat = selectSingleNode != null ? selectSingleNode.InnerText : string.Empty;

                // Only the date-time value decides. If the file has a DateTimeFormat but no
                // DateFormat node, DatePattern is still assigned, as string.Empty.
                if (!string.IsNullOrEmpty(dateTimeFormat))
                {
                    ConfigurationHelper.DateTimePattern = dateTimeFormat;
                    ConfigurationHelper.DatePattern = dateFormat;
                }
            }
        }
    }
}
