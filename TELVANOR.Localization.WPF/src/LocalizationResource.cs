/*
 * Defines the shared store for one culture's localized entries. A subclass supplies LoadResource,
 * and the base constructor calls it once the file name, culture and base name are set. Entries are
 * kept in two dictionaries, one keyed by each entry's Id and one keyed by its Identifier, and each
 * lookup method reads one or the other. Both dictionaries stay null until
 * CreateNewLocalizeResourceEntries runs, so a subclass's loading code has to call it before adding
 * entries, and lookups rely on it having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;

namespace TELVANOR.Localization.WPF
{
    public abstract class LocalizationResource
    {
        #region data members
        private CultureInfo cultureInfo;
        private string fileName;
        private string resourceName;
        private Dictionary<string, LocalizationResourceEntry> localizeResourceEntries;
        private Dictionary<string, LocalizationResourceEntry> localizeResourceEntriesByIdentifier;
        #endregion

        #region Constructor
        protected LocalizationResource(string fileName, string baseName, CultureInfo cultureInfo)
        {
            this.FileName = fileName;
            this.cultureInfo = cultureInfo;
            this.ResourceName = baseName;
            // This is a virtual call from the base constructor, so the subclass override runs
            // before the subclass's own constructor body. It can rely only on FileName,
            // CultureInfo and ResourceName, which are set just above.
            this.LoadResource(fileName);
        }
        /// <summary>
        /// Leaves every field null, so a subclass using it must set the culture and call
        /// CreateNewLocalizeResourceEntries itself.
        /// </summary>
        protected LocalizationResource() { }
        #endregion

        #region Properties

        [XmlIgnore]
        public IEnumerable<LocalizationResourceEntry> ResourceEntries
        {
            // ToArray gives a snapshot, so callers can keep it while entries are added or removed
            // later.
            get { return this.LocalizeResourceEntries.Values.ToArray(); }
        }
        [XmlIgnore]
        public IEnumerable<string> ResourceNames
        {
            get { return this.LocalizeResourceEntries.Keys.ToArray(); }
        }
        [XmlIgnore]
        public int Count
        {
            get { return this.LocalizeResourceEntries.Count; }
        }

        public virtual string Language
        {
            // A culture name such as "de-DE", or an empty string for the invariant culture.
            get { return this.cultureInfo.Name; }
        }
        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get { return this.cultureInfo; }
            protected set { this.cultureInfo = value; }
        }
        [XmlIgnore]
        public string FileName
        {
            get { return this.fileName; }
            protected set { this.fileName = value; }
        }

        [XmlIgnore]
        public string ResourceName
        {
            get { return this.resourceName; }
            protected set { this.resourceName = value; }
        }
        [XmlIgnore]
        protected Dictionary<string, LocalizationResourceEntry> LocalizeResourceEntries
        {
            get { return this.localizeResourceEntries; }
        }
        [XmlIgnore]
        protected Dictionary<string, LocalizationResourceEntry> LocalizeResourceEntriesByIdentifier
        {
            get { return this.localizeResourceEntriesByIdentifier; }
        }
        #endregion

        #region Indexer
        [XmlIgnore]
        public LocalizationResourceEntry this[string name]
        {
            // Throws KeyNotFoundException for an unknown name, unlike GetObject, which returns
            // null.
            get { return this.LocalizeResourceEntries[name]; }
        }
        #endregion

        #region Methods
        public virtual object GetObject(string name)
        {
            // An empty name also throws ArgumentNullException, not only a null one.
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            object returnValue = null;

            if (this.LocalizeResourceEntries.ContainsKey(name))
            {
                returnValue = this.LocalizeResourceEntries[name].Value;
            }
            return returnValue;
        }

        public virtual string GetString(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string returnString = string.Empty;

            // A missing name and a stored null value both give an empty string, so callers cannot
            // tell them apart from a real empty text.
            if (this.LocalizeResourceEntries.ContainsKey(name) && this.LocalizeResourceEntries[name].Value != null)
            {
                returnString = this.LocalizeResourceEntries[name].Value.ToString();
            }

            return returnString;
        }

        public virtual string GetStringByIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            string returnString = string.Empty;

            // Reads the Identifier-keyed dictionary, which holds only what a subclass adds to it.
            // The name given here must match an entry's Identifier, not its Id.
            if (localizeResourceEntriesByIdentifier.ContainsKey(name) && localizeResourceEntriesByIdentifier[name].Value != null)
            {
                returnString = localizeResourceEntriesByIdentifier[name].Value.ToString();
            }

            return returnString;
        }
        public virtual object GetObjectByIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            object returnValue = null;

            if (localizeResourceEntriesByIdentifier.ContainsKey(name))
            {
                returnValue = localizeResourceEntriesByIdentifier[name].Value;
            }
            return returnValue;
        }
        public virtual string GetResourceIdByIdentifier(string identifier)
        {
            if (string.IsNullOrEmpty(identifier)) throw new ArgumentNullException("identifier");

            // "0" is returned for an unknown identifier, so callers get a string rather than null.
            string returnValue = "0";

            if (localizeResourceEntriesByIdentifier.ContainsKey(identifier))
            {
                returnValue = localizeResourceEntriesByIdentifier[identifier].Id;
            }
            return returnValue;
        }
        public virtual bool Contains(string key)
        {
            return this.localizeResourceEntries.ContainsKey(key);
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Replaces both dictionaries and drops any entries loaded before, so loading code calls it
        /// first to make a reload start empty.
        /// </summary>
        protected void CreateNewLocalizeResourceEntries()
        {
            this.localizeResourceEntries = new Dictionary<string, LocalizationResourceEntry>();
            this.localizeResourceEntriesByIdentifier = new Dictionary<string, LocalizationResourceEntry>();
        }
        protected abstract void LoadResource(string filePath);
        #endregion
    }
}
