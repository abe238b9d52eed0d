using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    // The generic form of a method message: a method is a list of records (mf), a record has a
    // type, a param-list and sub-field records (sf-list); a param has a name, a data type, a text
    // value and, for record or sequence params, nested records or items.

    /// <summary>
    /// A method as the instrument sends it when a run starts.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class method
    {
        /// <summary>
        /// Gets or sets the method function records, e.g. MFTitleRecord or MFMeasureRecord.
        /// </summary>
        [XmlElement("mf")]
        public @record[] mf { get; set; }
    }

    /// <summary>
    /// A typed group of params.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class @record
    {
        /// <summary>
        /// Gets or sets the params of the record.
        /// </summary>
        [XmlArray("param-list")]
        [XmlArrayItem("param", IsNullable = false)]
        public param[] paramlist { get; set; }

        /// <summary>
        /// Gets or sets the sub-field records, one per measurement type of a multi method.
        /// </summary>
        [XmlArray("sf-list")]
        [XmlArrayItem("record", IsNullable = false)]
        public @record[] sflist { get; set; }

        /// <summary>
        /// Gets or sets the record type.
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }
    }

    /// <summary>
    /// One named value of a record.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class param
    {
        /// <summary>
        /// Gets or sets the param name, e.g. M_SAMPLEID or M_MEASTYPE2.
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the data type of the value.
        /// </summary>
        [XmlAttribute]
        public pdk_datatypes type { get; set; }

        /// <summary>
        /// Gets or sets the data type of the entries of a sequence.
        /// </summary>
        [XmlAttribute]
        public pdk_datatypes sequenceType { get; set; }

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        [XmlText]
        public string[] Text { get; set; }

        /// <summary>
        /// Gets or sets the nested record (record param) or items (sequence param).
        /// </summary>
        [XmlElement("record", typeof(@record))]
        [XmlElement("item", typeof(item))]
        public object[] Items { get; set; }
    }

    /// <summary>
    /// One entry of a sequence param.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class item
    {
        /// <summary>
        /// Gets or sets the record of the entry.
        /// </summary>
        [XmlElement("record")]
        public @record Item { get; set; }
    }

    /// <summary>
    /// Data types of method params.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum pdk_datatypes
    {
        @string,
        @bool,
        @short,
        @int,
        @long,
        @decfloat,
        datetime,
        @enum,
        @record,
        sequence,
    }
}
