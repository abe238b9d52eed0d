/*
 * Keeps one LocalizationResource per culture, built from the matching files in a folder, and
 * answers lookups for a given culture or for the current one. CreateFileBasedResourceManager or
 * LoadResources records the folder, name and type. The private LoadResources then picks files by
 * extension, builds a resource for each with the factory for its type, and stores it under the
 * culture that resource reports. Loading also sets the current culture: neutral English if it was
 * loaded, otherwise the first culture in the dictionary. The one-argument lookups depend on that
 * choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Resources;
namespace TELVANOR.Localization.WPF
{
    public class TELVANORResourceManager
    {
        #region Data Members
        /// <summary>
        /// Keyed by CultureInfo, so any equal CultureInfo finds the resource, for example a new
        /// CultureInfo("de") for a loaded "de".
        /// </summary>
        private readonly Dictionary<CultureInfo, LocalizationResource> localizationResources;
        private string resourceName;
        private string resourcePath;
        private EnumResourceType resourceType;
        private CultureInfo currentCulture;
        #endregion

        #region Constructor

        public TELVANORResourceManager()
        {
            this.localizationResources = new Dictionary<CultureInfo, LocalizationResource>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the Language for which the resource file has to be treated as default and its 
        /// resource entries are to be loaded in the Localization entries.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get
            {
                return this.currentCulture;
            }
            set
            {
                // No check is made that the culture was loaded, so lookups for an unloaded culture
                // return null.
                this.currentCulture = value;
            }
        }

        public int Count
        {
            get
            {
                return this.localizationResources.Count;
            }
        }
        public IEnumerable<LocalizationResource> Resources
        {
            // A snapshot array that later loads do not change.
            get { return this.localizationResources.Values.ToArray(); }
        }
        #endregion

        #region Indexers
        public LocalizationResource this[CultureInfo culture]
        {
            get
            {
                if (this.localizationResources.ContainsKey(culture))
                {
                    return this.localizationResources[culture];
                }
                // Returns null, not an exception, for a culture that was not loaded.
                return null;
            }
        }
        #endregion


        #region Methods

        public static TELVANORResourceManager CreateFileBasedResourceManager(string resourcePath, string resourceName, EnumResourceType resourceType)
        {
            TELVANORResourceManager resourceManager = null;
            // Returns null for a missing folder or an empty name. A folder with no files of the
            // chosen type still throws from LoadResources.
            if (!string.IsNullOrEmpty(resourcePath) && Directory.Exists(resourcePath) && !string.IsNullOrEmpty(resourceName))
            {
                resourceManager = new TELVANORResourceManager();
                resourceManager.LoadResources(resourcePath, resourceName, resourceType);               
            }

            return resourceManager;
        }

        public object GetObject(string name)
        {
            // Throws ArgumentNullException while CurrentCulture is null, for example before any
            // load.
            return GetObject(name, this.currentCulture);
        }

        public string GetString(string name)
        {
            return GetString(name, this.currentCulture);   
        }

        public object GetObject(string name, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            if (cultureInfo == null) throw new ArgumentNullException("cultureInfo");

            object returnObject = null;

            if (this.localizationResources.ContainsKey(cultureInfo))
            {
                returnObject = this.localizationResources[cultureInfo].GetObject(name);
            }
            return returnObject;
        }

        public string GetString(string name, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (cultureInfo == null) throw new ArgumentNullException("cultureInfo");

            string returnObject = null;
            // Gives null when the culture is not loaded. A loaded culture without this name gives
            // an empty string from the resource instead.
            if (this.localizationResources.ContainsKey(cultureInfo))
            {
                returnObject = this.localizationResources[cultureInfo].GetString(name);
            }
            return returnObject;
        }

        public CultureInfo[] GetAvailableCultures()
        {
            return this.localizationResources.Keys.ToArray();
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Public despite its region, and throws for empty arguments where the factory returns
        /// null. The resource name is only checked for emptiness, because files are chosen by
        /// extension alone.
        /// </summary>
        public void LoadResources(string resourceFilePath, string resourceFileName, EnumResourceType resourceFileType)
        {
            if (string.IsNullOrEmpty(resourceFilePath)) throw new ArgumentNullException("resourceFilePath");
            if (string.IsNullOrEmpty(resourceFileName)) throw new ArgumentNullException("resourceFileName");

            this.resourcePath = resourceFilePath;
            this.resourceName = resourceFileName;
            this.resourceType = resourceFileType;

            LoadResources();
        }
        private void LoadResources()
        {
            if (!string.IsNullOrEmpty(this.resourcePath) && Directory.Exists(this.resourcePath) && !string.IsNullOrEmpty(this.resourceName))
            {

                // The enum name becomes the extension pattern, for example Resx gives "*.Resx";
                // Combined takes the files of every type in the folder.
                string[] resourceFiles = this.resourceType == EnumResourceType.Combined
                    ? Directory.GetFiles(this.resourcePath).Where(file => GetResourceType(file) != EnumResourceType.Combined).ToArray()
                    : Directory.GetFiles(this.resourcePath, "*." + this.resourceType.ToString());
                // Also reached in Combined mode when the folder holds only files with other
                // extensions.
                if (resourceFiles.Length <= 0)
                {
                    throw new InvalidOperationException("Valid resource file is not present in the given directory.");
                }

                // Reset so the default below is chosen again from this load.
                this.currentCulture = null;

                foreach (string fileName in resourceFiles)
                {
                    LocalizationResource localizationResource = null;
                    // In Combined mode each file's own extension picks its factory. Files with an
                    // unknown extension were already filtered out above, so they never reach this
                    // switch.
                    switch (this.resourceType == EnumResourceType.Combined ? GetResourceType(fileName) : this.resourceType)
                    {
                        case EnumResourceType.Resx:
                            localizationResource = ResxLocalizationEntries.CreateResource(fileName);
                            break;
                        case EnumResourceType.Resources:
                            localizationResource = ResourceLocalizationEntries.CreateResource(fileName);
                            break;
                        case EnumResourceType.Xml:
                            localizationResource = XmlLocalizationEntries.CreateResource(fileName);
                            break;
                    }

                    //create the resource and save it into the list of resources.
                    if (localizationResource != null)
                    {
                        // Add throws ArgumentException when a culture is already present. This
                        // happens with both Strings.de.resx and Strings.de.xml in one Combined
                        // folder, or with a second load into the same manager, because the
                        // dictionary is not cleared.
                        this.localizationResources.Add(localizationResource.CultureInfo, localizationResource);
                        // CultureInfo.ToString gives the culture name, so only neutral "en"
                        // matches, and "en-US" does not become the default.
                        if (localizationResource.CultureInfo.ToString().ToLowerInvariant().Equals("en"))//default
                        {
                            this.currentCulture = localizationResource.CultureInfo;
                        }
                    }
                }
                if (this.currentCulture == null && localizationResources.Count > 0)
                {
                    // Otherwise the first key the dictionary enumerates becomes the current
                    // culture.
                    this.currentCulture = this.localizationResources.Keys.First();
                }
            }
        }

        /// <summary>
        /// The resource type a file's extension names (Resx, Resources or Xml, in any case);
        /// Combined for any other file.
        /// </summary>
        private static EnumResourceType GetResourceType(string fileName)
        {
            // A file with no extension gives "", which matches no type, so it counts as Combined
            // and the Combined filter skips it.
            string extension = Path.GetExtension(fileName).TrimStart('.');
            foreach (EnumResourceType type in new[] { EnumResourceType.Resx, EnumResourceType.Resources, EnumResourceType.Xml })
            {
                if (string.Equals(extension, type.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return type;
                }
            }

            return EnumResourceType.Combined;
        }
        #endregion
    }
}
