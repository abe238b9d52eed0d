/*
 * Reads and writes XML localization files through XmlSerializer. XmlLocalizationEntries is the
 * root element: it holds file-level metadata and an array of XmlLocalizationEntry items, and both
 * types mirror state kept in their base classes. A resource is built by one of the static
 * CreateResource overloads, which deserialize through an XmlReader that refuses DTDs and then set
 * the culture, resource name and file name on the result. While deserializing, the entries array
 * is copied into the base LocalizeResourceEntries collection keyed by id, and on serialization
 * that collection is read back out as a new array. Afterwards the instance methods add, remove or
 * clear entries, and the add methods skip ids already present.
 */
namespace TELVANOR.Localization.WPF
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    
    /// <summary>
    /// The root element is named LocalizationResource, and each entry is written as an "entry"
    /// item. The plain properties such as version and language become child elements, while type
    /// and domain become attributes of the root.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="LocalizationResource")]
    public class XmlLocalizationEntries : LocalizationResource
    {
        public XmlLocalizationEntries()
        {
            // Runs the base setup before the serializer assigns any property, so the entries
            // setter has a collection to add into.
            CreateNewLocalizeResourceEntries();
        }

        public int version {get; set;}

        public string language { get; set; }

        public System.DateTime lastUpdated { get; set; }

        public string lastChangedBy { get; set; }

        public string signature { get; set; }

        public bool locked { get; set; }

        [System.Xml.Serialization.XmlArrayItemAttribute("entry", IsNullable=false)]
        public XmlLocalizationEntry[] entries
        {
            // The serializer reads and writes through this wrapper, so both directions go through
            // the conversion logic in GetSetEntries.
            get { return GetSetEntries; }
            set { GetSetEntries = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public XmlLocalizationEntry[] GetSetEntries
        {
            get
            {
                // A new array is built on every get, in the order the collection's Values
                // enumerate. Changing the array does not change the stored entries.
                var lzEntryArray = new XmlLocalizationEntry[LocalizeResourceEntries.Count];
                var count = 0;
                foreach (var entry in LocalizeResourceEntries.Values)
                {
                    // The "as" cast leaves a null slot for any stored entry that is not an
                    // XmlLocalizationEntry.
                    lzEntryArray[count++] = entry as XmlLocalizationEntry;
                }
                return lzEntryArray;
            }
            set
            {
                // A null array is ignored. Otherwise each item is added on top of what the
                // collection already holds, keyed by its id.
                if (value != null)
                {
                    foreach (var item in value)
                    {
                        LocalizeResourceEntries.Add(item.id, (LocalizationResourceEntry) item);
                    }
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LocalizationResourceType type {get; set;}       

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string domain {get; set;}

        public static XmlLocalizationEntries CreateResource(String filePath) 
        {
            XmlLocalizationEntries langSettings = null;
            // Returns null, without throwing, when the path is empty, the file does not exist or
            // the name has no dot.
            if (!String.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath))
            {
                var fileNameAndLanguage = System.IO.Path.GetFileNameWithoutExtension(filePath);
                if (!String.IsNullOrEmpty(fileNameAndLanguage) && fileNameAndLanguage.Contains('.'))
                {
                    // The text after the last dot of the name without extension is the culture
                    // name, and the text before it is the resource name. For example,
                    // "Strings.de-DE.xml" gives "Strings" and "de-DE", and "App.main.fr.xml" gives
                    // "App.main" and "fr".
                    var fileName = fileNameAndLanguage.Substring(0, fileNameAndLanguage.LastIndexOf('.'));
                    var languageCode = fileNameAndLanguage.Substring(fileNameAndLanguage.LastIndexOf('.') + 1);
                    var swr = new System.Xml.Serialization.XmlSerializer(typeof(XmlLocalizationEntries));
                    // Both the deserialize step and the CultureInfo constructor are inside this
                    // try. A malformed document, a DTD or an unknown culture name all come out as
                    // an ArgumentException on "filePath", with the cause as its inner exception.
                    try
                    {
                        using (var stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            langSettings = swr.Deserialize(CreateSafeReader(stream)) as XmlLocalizationEntries;
                            // The three values come from the path, not from the XML. A
                            // deserialized language element is not used to set CultureInfo.
                            if (langSettings != null)
                            {
                                langSettings.CultureInfo = new System.Globalization.CultureInfo(languageCode);
                                langSettings.ResourceName = fileName;
                                langSettings.FileName = filePath;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new ArgumentException(GetDeserializationErrorMessage(filePath), "filePath", ex);
                    }
                }
            }
            return langSettings;
        }

        public static XmlLocalizationEntries CreateResource(System.IO.Stream stream, String baseName, System.Globalization.CultureInfo cultureInfo)
        {
            XmlLocalizationEntries langSettings = null;
            var swr = new System.Xml.Serialization.XmlSerializer(typeof(XmlLocalizationEntries));
            try
            {
                // A null stream returns null. The stream is read but not disposed, so the caller
                // still owns it.
                if (stream != null)
                {
                    langSettings = swr.Deserialize(CreateSafeReader(stream)) as XmlLocalizationEntries;
                    // When cultureInfo is null, the entries are still returned, but CultureInfo,
                    // ResourceName and FileName are left unset.
                    if (langSettings != null && cultureInfo != null)
                    {
                        langSettings.CultureInfo = cultureInfo;
                        langSettings.ResourceName = baseName;
                        // This rebuilds the same pattern that the path overload parses. For
                        // example, "Strings" with culture "de-DE" gives "Strings.de-DE.xml".
                        langSettings.FileName = baseName + "." + cultureInfo.Name + ".xml";
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Given stream is not matching with the Expected XML Schema!", "stream", ex);
            }
            return langSettings;
        }
        
        public XmlLocalizationEntry AddResourceEntry(String name, String value)
        {
            XmlLocalizationEntry lezEntry = null;
            // Returns null and leaves the existing entry unchanged when the name is already
            // present. It also returns null when CreateResourceEntry rejects an empty name or a
            // null value.
            if (!LocalizeResourceEntries.ContainsKey(name))
            {
                lezEntry = XmlLocalizationEntry.CreateResourceEntry(name, value);
                if (lezEntry != null)
                {
                    LocalizeResourceEntries.Add(name, lezEntry);
                }
            }
            return lezEntry;
        }
        
        public XmlLocalizationEntry AddResourceEntry(String name, String value, string comment)
        {
            XmlLocalizationEntry lezEntry = null;
            // Same rules as the two-argument overload. In addition, a null comment is stored as an
            // empty string by CreateResourceEntry.
            if (!LocalizeResourceEntries.ContainsKey(name))
            {
                lezEntry = XmlLocalizationEntry.CreateResourceEntry(name, value, comment);
                if (lezEntry != null)
                {
                    LocalizeResourceEntries.Add(name, lezEntry);
                }
            }
            return lezEntry;
        }

        public void AddResourceEntry(XmlLocalizationEntry resourceEntry)
        {
            // Unlike the overloads above, this one reports nothing: a null entry or an id already
            // present is skipped without any sign to the caller.
            if (resourceEntry != null)
            {
                if (!LocalizeResourceEntries.ContainsKey(resourceEntry.id))
                {
                    LocalizeResourceEntries.Add(resourceEntry.id, resourceEntry);
                }
            }
        }

        public bool RemoveResourceEntry(string name)
        {
            var removed = false;
            // Returns false when the name is not present, so callers can tell a real removal from
            // a missed one.
            if(LocalizeResourceEntries.ContainsKey(name))
            {
                LocalizeResourceEntries.Remove(name);
                removed = true;
            }
            return removed;
        }

        public void ClearResources()
        {
            LocalizeResourceEntries.Clear();
        }
        
        /// <summary>
        /// Null implementation, as we can't load one entry at a time from a XML file
        /// Instead we load the complete file directly by calling the static 'CreateResource' of the class
        /// </summary>
        protected override void LoadResource(string filePath)
        {

        }
               
        /// <summary>
        /// Builds the error message for a localization file that could not be read.
        /// </summary>
        /// <returns>The error message string.</returns>
        private static String GetDeserializationErrorMessage(string localizationFileName)
        {
            // The callers only reach this with a path already checked to be non-empty, so the
            // throw applies only to other callers.
            if (localizationFileName == null)
            {
                throw new ArgumentNullException("localizationFileName");
            }

            // Invariant culture keeps the message format the same whatever the current thread
            // culture is.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "Failed to read the content of the localization file \"{0}\".", localizationFileName);
        }

        private static System.Xml.XmlReader CreateSafeReader(System.IO.Stream stream)
        {
            var settings = new System.Xml.XmlReaderSettings();
            // With DTDs prohibited and no resolver, a document containing a DTD makes the reader
            // throw instead of resolving external content. CreateResource then wraps that
            // exception.
            settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            return System.Xml.XmlReader.Create(stream, settings);
        }
        
        private void WriteResource(String fileName)
        {
            var swr = new System.Xml.Serialization.XmlSerializer(typeof(XmlLocalizationEntries));
            // FileMode.Create replaces any existing file, so the written output holds only the
            // current entries.
            using (var stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                // Serialization reads entries through GetSetEntries, so the output reflects the
                // collection at the moment of writing.
                swr.Serialize(stream, this);
                stream.Flush();
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="LocalizationResourceEntry")]
    public class XmlLocalizationEntry : LocalizationResourceEntry
    {

        private bool lockedField;
        
        private bool lockedFieldSpecified;
        
        private string createdByField;
        
        private System.DateTime createDateField;
        
        private bool createDateFieldSpecified;
        
        private string lastUpdatedByField;
        
        private System.DateTime lastUpdatedField;
        
        private bool lastUpdatedFieldSpecified;
        
        private int maxTextLengthField;
        
        private bool maxTextLengthFieldSpecified;

        /// <summary>
        /// Every entry carries this value in its de-REF attribute unless the XML or a caller sets
        /// another one.
        /// </summary>
        private string deREFField = "de-REF";       
        
        /// <summary>
        /// Outside code must use CreateResourceEntry, which rejects an empty name or a null value
        /// before construction.
        /// </summary>
        private XmlLocalizationEntry()
        {            
        }
        
        private XmlLocalizationEntry(string name, object value)
        {
            this.id = name;
            this.Value = value;
        }

        private XmlLocalizationEntry(string name, object value, string comment)
        {
            this.id = name;
            this.Value = value;
            this.comment = comment;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            // The XML attribute forwards to the base Id, which is also the key used in the owning
            // resource's collection.
            get { return Id; }
            set { Id = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string identifier
        {
            get
            {
                return Identifier;
            }
            set
            {
                Identifier = value;
            }
        }
                
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string comment
        {
            get { return Comment; }
            set { Comment = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("de-REF")]
        public string deREF
        {
            get { return this.deREFField; }
            set { this.deREFField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool locked
        {
            get {
                return this.lockedField;
            }
            set {
                this.lockedField = value;
            }
        }
        
        /// <summary>
        /// Follows the XmlSerializer "Specified" convention: locked is written only when this is
        /// true, and reading a locked attribute sets it to true. A locked value of false with this
        /// unset is not written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lockedSpecified
        {
            get {
                return this.lockedFieldSpecified;
            }
            set {
                this.lockedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string createdBy
        {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime createDate
        {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        /// <summary>
        /// Same convention as lockedSpecified: createDate is written only when this flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createDateSpecified
        {
            get {
                return this.createDateFieldSpecified;
            }
            set {
                this.createDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lastUpdatedBy
        {
            get {
                return this.lastUpdatedByField;
            }
            set {
                this.lastUpdatedByField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime lastUpdated
        {
            get {
                return this.lastUpdatedField;
            }
            set {
                this.lastUpdatedField = value;
            }
        }
        
        /// <summary>
        /// Same convention: lastUpdated is written only when this flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastUpdatedSpecified
        {
            get {
                return this.lastUpdatedFieldSpecified;
            }
            set {
                this.lastUpdatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int maxTextLength
        {
            get {
                return this.maxTextLengthField;
            }
            set {
                this.maxTextLengthField = value;
            }
        }
        
        /// <summary>
        /// Same convention: maxTextLength is written only when this flag is true, so a length of
        /// zero is not written unless the flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxTextLengthSpecified
        {
            get {
                return this.maxTextLengthFieldSpecified;
            }
            set {
                this.maxTextLengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The text content of the entry element becomes Value as a string. On writing, any
        /// non-string Value is turned into text with ToString.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string ValueField
        {
            get { return Value.ToString(); }
            set { Value = value; }
        }

        public static XmlLocalizationEntry CreateResourceEntry(string name, object value)
        {
            XmlLocalizationEntry lezEntry = null;
            // Returns null for an empty or null name, or for a null value. Callers such as
            // AddResourceEntry check for that null.
            if (!String.IsNullOrEmpty(name) && value != null)
            {
                lezEntry = new XmlLocalizationEntry(name, value);
            }
            return lezEntry;
        }

        public static XmlLocalizationEntry CreateResourceEntry(string name, object value, string comment)
        {
            XmlLocalizationEntry lezEntry = null;
            if (!String.IsNullOrEmpty(name) && value != null)
            {
                // A null comment becomes an empty string, so this overload never stores a null
                // comment.
                if (comment == null) comment = String.Empty;
                lezEntry = new XmlLocalizationEntry(name, value, comment);
            }
            return lezEntry;
        }        
    }
    
    /// <summary>
    /// Written as the type attribute of the root element, using the member names as the text.
    /// </summary>
    public enum LocalizationResourceType 
    {
        Reference,   
        
        Translation,        
    }

    public enum EnumResourceType
    {
        Resx,

        Resources,

        Xml,

        /// <summary>
        /// Every file of the other types in the folder, each read by its own extension.
        /// </summary>
        Combined
    }
}
