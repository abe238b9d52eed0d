/*
 * Holds the four parts of one localized entry (Id, Identifier, Comment and Value) in plain
 * settable fields that subclasses may override. All four are marked XmlIgnore.
 */
using System.Xml.Serialization;
namespace TELVANOR.Localization.WPF
{
    public abstract class LocalizationResourceEntry
    {
        #region Data Members
        private string idField;
        private string identifierField;
        private string commentField;
        private object valueField;
        #endregion

        #region Properties
        [XmlIgnore]
        public virtual string Id
        {
            get { return this.idField; }
            set { this.idField = value; }
        }
        [XmlIgnore]
        public virtual string Identifier
        {
            get { return this.identifierField; }
            set { this.identifierField = value; }
        }
        [XmlIgnore]
        public virtual string Comment
        {
            get { return this.commentField; }
            set { this.commentField = value; }
        }
        [XmlIgnore]
        public virtual object Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only subclasses can create an entry, and nothing is initialized here, so every field
        /// starts null.
        /// </summary>
        protected LocalizationResourceEntry()
        {
        }
    }
    #endregion
}
