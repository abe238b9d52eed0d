/*
 * Loads a compiled .resources file for one culture into the Id-keyed entry dictionary.
 * CreateResource splits the file name into a base name and a culture and calls the base
 * constructor, which calls LoadResource. LoadResource strips the file name to find the folder and
 * passes the folder and base name to a file-based ResourceManager. Every entry of the resource set
 * for this culture is then copied into the dictionary.
 */
using System;
using System.Collections;
using System.Linq;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
namespace TELVANOR.Localization.WPF
{
    public class ResourceLocalizationEntries : LocalizationResource
    {
        #region Constructor
        private ResourceLocalizationEntries(string fileName, string baseName, CultureInfo cultureInfo)
            : base(fileName, baseName, cultureInfo)
        {

        }
        #endregion

        #region Methods
        public static ResourceLocalizationEntries CreateResource(string fileName)
        {
            ResourceLocalizationEntries resource = null;
            // Returns null, not an exception, for an empty or missing path or for a name without a
            // culture part.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string resourceNameWithExtension = Path.GetFileNameWithoutExtension(fileName);
                if (!string.IsNullOrEmpty(resourceNameWithExtension) && resourceNameWithExtension.Contains('.'))
                {
                    // For "App.Strings.fr-FR.resources" the name without extension is
                    // "App.Strings.fr-FR", and the last dot splits it into base name "App.Strings"
                    // and culture "fr-FR". An unknown culture name makes the CultureInfo
                    // constructor throw.
                    string baseName = resourceNameWithExtension.Substring(0, resourceNameWithExtension.LastIndexOf('.'));
                    string cultureString = resourceNameWithExtension.Substring(resourceNameWithExtension.LastIndexOf('.') + 1);
                    resource = new ResourceLocalizationEntries(fileName, baseName, new CultureInfo(cultureString));
                }
            }
            return resource;
        }

        /// <summary>
        /// Loads the entries of the given binary resource file into <code>ResourceEntry</code> objects
        /// and stores them in the internal collection.
        /// </summary>
        /// <param name="filePath">the path of the resource file.</param>
        protected override void LoadResource(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                string fileNameWithExtension = Path.GetFileName(filePath);
                if (!string.IsNullOrEmpty(fileNameWithExtension))
                {
                    // Removing the file name leaves the folder with its trailing separator, for
                    // example "res\" from "res\Strings.de.resources".
                    string resourcePath = filePath.Replace(fileNameWithExtension, string.Empty);
                    string resourceNameWithExtension = Path.GetFileNameWithoutExtension(filePath);
                    if (!string.IsNullOrEmpty(resourceNameWithExtension))
                    {
                        // Relies on the dot that CreateResource already checked. The culture part
                        // is dropped here and taken from CultureInfo instead.
                        string baseName = resourceNameWithExtension.Substring(0, resourceNameWithExtension.LastIndexOf('.'));

                        LoadResource(baseName, resourcePath);
                    }
                }
            }
        }
        private void LoadResource(string baseName, string resourcePath)
        {
            if (string.IsNullOrEmpty(baseName) || string.IsNullOrEmpty(resourcePath) || !Directory.Exists(resourcePath))
            {
                return;
            }
            ResourceManager resourceManager = ResourceManager.CreateFileBasedResourceManager(baseName, resourcePath, null);
            CreateNewLocalizeResourceEntries();
            // With createIfNotExists and tryParents both false, only the file for this exact
            // culture is read, with no fallback to a parent or neutral culture.
            ResourceSet resourceSet = resourceManager.GetResourceSet(this.CultureInfo, false, false);
            IDictionaryEnumerator resEnumerator = resourceSet.GetEnumerator();
            while (resEnumerator.MoveNext())
            {
                ResourceLocalizationEntry localizedResourceEntry = ResourceLocalizationEntry.CreateResourceEntry(resEnumerator.Key.ToString(), resEnumerator.Value);
                // Entries go only into the Id-keyed dictionary, so the base class's Identifier
                // lookups find nothing for this resource type.
                LocalizeResourceEntries.Add(localizedResourceEntry.Id, localizedResourceEntry);
            }
        }
        #endregion


    }
}
