using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
namespace TELVANOR.Localization.WPF
{
    /// <summary>
    /// Texts read from XML .resx files or streams. Entries are indexed by key and, where the
    /// comment gives one, by identifier.
    /// </summary>
    public class ResxLocalizationEntries : LocalizationResource
    {
        #region Constructor

        private ResxLocalizationEntries(string fileName, string baseName, CultureInfo cultureInfo)
            : base(fileName, baseName, cultureInfo)
        {
        }

        /// <summary>
        /// Instantiates a new <code>ResxLocalizationEntries</code> with the given stream, base name and culture.
        /// </summary>
        /// <param name="stream">the input stream of .</param>
        /// <param name="baseName">the file name without locale and extension information.</param>
        /// <param name="cultureInfo">the locale information corresponding to the given stream.</param>
        private ResxLocalizationEntries(Stream stream, string baseName, CultureInfo cultureInfo)
        {
            // The name is built from the stream's base name and culture, because a stream has no
            // file name.
            this.FileName = baseName + "." + cultureInfo.Name + ".Resx";
            this.ResourceName = baseName;
            this.CultureInfo = cultureInfo;
            LoadResource(stream);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new <code>ResxLocalizationEntries</code> with the given file name.
        /// </summary>
        /// <param name="fileName">the path of the file from where the resource entries and culture information should be read.</param>
        /// <returns>a <code>ResxLocalizationEntries</code> representing the given file.</returns>
        public static ResxLocalizationEntries CreateResource(string fileName)
        {
            ResxLocalizationEntries resource = null;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string resourceNameWithExtension = Path.GetFileNameWithoutExtension(fileName);
                if (!string.IsNullOrEmpty(resourceNameWithExtension) && resourceNameWithExtension.Contains('.'))
                {
                    string baseName = resourceNameWithExtension.Substring(0, resourceNameWithExtension.LastIndexOf('.'));
                    string cultureString = resourceNameWithExtension.Substring(resourceNameWithExtension.LastIndexOf('.') + 1);
                    // The culture comes from the last dot segment, so "Texts.fr.resx" gives
                    // culture "fr". A file without a dot returns null. A missing file throws here,
                    // unlike ResourceLocalizationEntries, which returns null.
                    resource = new ResxLocalizationEntries(fileName, baseName, new CultureInfo(cultureString));
                }
            }
            else
            {
                throw new Exception("File not exist. " + fileName);
            }
            return resource;
        }

        /// <summary>
        /// Creates a new <code>ResxLocalizationEntries</code> with the given stream, base name and culture.
        /// </summary>
        /// <param name="stream">the input stream of .</param>
        /// <param name="baseName">the file name without locale and extension information.</param>
        /// <param name="cultureInfo">the locale information corresponding to the given stream.</param>
        public static ResxLocalizationEntries CreateResource(Stream stream, string baseName, CultureInfo cultureInfo)
        {
            ResxLocalizationEntries resource = null;
            if (stream != null && !string.IsNullOrEmpty(baseName) && cultureInfo != null)
            {
                resource = new ResxLocalizationEntries(stream, baseName, cultureInfo);
            }

            return resource;
        }
        /// <summary>
        /// Adds a new resource entry using the given name and value to the internal resource collection.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <exception cref="ArgumentNullException">if the <code>name</code> is null.</exception>
        public ResxLocalizationEntry AddResourceEntry(string name, string value)
        {
            ResxLocalizationEntry resourceEntry = null;
            if (!LocalizeResourceEntries.ContainsKey(name))
            {
                resourceEntry = ResxLocalizationEntry.CreateResourceEntry(name, value);
                if (resourceEntry != null)
                {
                    // This overload and the next do not register the identifier, so
                    // GetStringByIdentifier will not find entries added through them.
                    LocalizeResourceEntries.Add(resourceEntry.Id, resourceEntry);
                }
            }
            return resourceEntry;
        }

        /// <summary>
        /// Adds a new resource entry using the given name, value and comment to the internal resource collection.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <param name="comment">the comment for the entry. Can be the English version of the value.</param>
        /// <exception cref="ArgumentNullException">if the <code>name</code> is null.</exception>
        public ResxLocalizationEntry AddResourceEntry(string name, string value, string comment)
        {
            ResxLocalizationEntry resourceEntry = null;
            if (!LocalizeResourceEntries.ContainsKey(name))
            {
                resourceEntry = ResxLocalizationEntry.CreateResourceEntry(name, value, comment);
                if (resourceEntry != null)
                {
                    LocalizeResourceEntries.Add(resourceEntry.Id, resourceEntry);
                }
            }
            return resourceEntry;
        }

        /// <summary>
        /// Adds a new resource entry to the internal resource collection.
        /// </summary>
        /// <param name="resourceEntry">target resource entry.</param>
        public void AddResourceEntry(ResxLocalizationEntry resourceEntry)
        {
            if (resourceEntry != null && !LocalizeResourceEntries.ContainsKey(resourceEntry.Id))
            {
                LocalizeResourceEntries.Add(resourceEntry.Id, resourceEntry);
                if (!string.IsNullOrEmpty(resourceEntry.Identifier))
                {
                    // Duplicate identifiers throw here after the key entry is already added, which
                    // leaves the two maps out of step.
                    LocalizeResourceEntriesByIdentifier.Add(resourceEntry.Identifier, resourceEntry);
                }
            }
        }

        /// <summary>
        /// Removes the specified entry from the resource.
        /// </summary>
        /// <param name="name">the resource string name.</param>
        /// <returns>a boolean value indicating whether the named entry was found and removed.</returns>
        /// <exception cref="ArgumentNullException">if the <code>name</code> is null.</exception>
        public bool RemoveResourceEntry(string name)
        {
            bool returnValue = false;
            if (LocalizeResourceEntries.ContainsKey(name))
            {
                LocalizationResourceEntry resourceEntry = LocalizeResourceEntries[name];
                LocalizeResourceEntries.Remove(name);
                // Only identifiers that are present are removed, since entries added without the
                // identifier map may carry one.
                if (!string.IsNullOrEmpty(resourceEntry.Identifier) && LocalizeResourceEntriesByIdentifier.ContainsKey(resourceEntry.Identifier))
                {
                    LocalizeResourceEntriesByIdentifier.Remove(resourceEntry.Identifier);
                }
                returnValue = true;
            }

            return returnValue;
        }

        public void ClearResources()
        {
            LocalizeResourceEntries.Clear();
            LocalizeResourceEntriesByIdentifier.Clear();
        }

        /// <summary>
        /// Loads the entries into <code>ResourceEntry</code> object from a given file and stores them in the internal collection.
        /// It will internally construct a <see cref="ResXResourceReader"/> object for reading from the file, which
        /// is disposed of afterwards.
        /// </summary>
        /// <param name="filePath">the path of the ResX file.</param>
        protected override void LoadResource(string filePath)
        {
            //ResXResourcReader implements IDisposeable 
            using (ResXResourceReader resx = new ResXResourceReader(filePath))
            {
                this.LoadResource(resx);
            }
        }

        /// <summary>
        /// Loads the entries into <code>ResourceEntry</code> object from a given stream 
        /// and stores them in the internal collection.
        /// It will internally construct a <code>ResXResourceReader</code> object 
        /// for reading from the stream.
        /// </summary>
        /// <param name="stream">the stream holding the ResX content.</param>
        private void LoadResource(Stream stream)
        {
            //ResXResourcReader implements IDisposeable 
            this.LoadResource(new ResXResourceReader(stream));
        }

        /// <summary>
        /// Loads the entries into <code>ResourceEntry</code> object using the given ResX file reader 
        /// and stores them in the internal collection.
        /// </summary>
        /// <param name="resourceReader">the resource reader for ResX file.</param>
        private void LoadResource(ResXResourceReader resourceReader)
        {
            // The maps are created before the null check, so a null reader still leaves empty,
            // usable maps.
            CreateNewLocalizeResourceEntries();
            if (resourceReader == null)
            {
                return;
            }
            // Without this the reader yields plain values, and the comments that carry identifiers
            // would be lost.
            resourceReader.UseResXDataNodes = true;
            foreach (DictionaryEntry entry in resourceReader)
            {
                ResXDataNode node = entry.Value as ResXDataNode;
                if (node != null)
                {

                    // Every value is turned into its string form, so non-string resources are kept
                    // as text. A null value throws here.
                    string commentValue = node.GetValue(new System.Reflection.AssemblyName[] { }).ToString();
                    ResxLocalizationEntry localizedResourceEntry = ResxLocalizationEntry.CreateResourceEntry(node.Name, commentValue, node.Comment);


                    // A duplicate key only shows a desktop message box. AddResourceEntry then
                    // ignores the second entry, so the first one wins.
                    if (LocalizeResourceEntries.Keys.Contains(localizedResourceEntry.Id))
                    {
                        MessageBox.Show("Key already Exist.. \n\n" + localizedResourceEntry.Id, "ProdX", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    AddResourceEntry(localizedResourceEntry);
                }
            }
        }
        #endregion
    }
}
