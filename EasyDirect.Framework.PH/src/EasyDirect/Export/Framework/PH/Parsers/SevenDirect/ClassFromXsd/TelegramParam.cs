namespace EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// One named entry of a telegram's or a record's param-list. A plain value is its text; a
    /// nested value is a record, and a list of values is a sequence of items.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public partial class param
    {
        /// <summary>
        /// Gets or sets the param name.
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the text content.
        /// </summary>
        [XmlText]
        public string[] Text { get; set; }

        /// <summary>
        /// Gets or sets the nested records and items.
        /// </summary>
        [XmlElement("record", typeof(@record))]
        [XmlElement("item", typeof(item))]
        public object[] Items { get; set; }
    }

    /// <summary>
    /// A typed group of params.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public partial class @record
    {
        /// <summary>
        /// Gets or sets the params of the record.
        /// </summary>
        [XmlArray("param-list")]
        [XmlArrayItem(IsNullable = false)]
        public param[] paramlist { get; set; }

        /// <summary>
        /// Gets or sets the record type, e.g. ResultMeasureIntervalReading.
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }
    }

    /// <summary>
    /// One entry of a list param; holds one record.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public partial class item
    {
        /// <summary>
        /// Gets or sets the record of the entry.
        /// </summary>
        public @record @record { get; set; }
    }
}
