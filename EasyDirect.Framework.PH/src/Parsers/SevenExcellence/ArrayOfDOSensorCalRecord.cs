namespace EasyDirect.Framework.PH.Parsers.SevenExcellence {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfDOSensorCalRecord {

        private DOSensorCalRecord[] arrayOfDOSensorCalRecord1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfDOSensorCalRecord", IsNullable = true)]
        public DOSensorCalRecord[] ArrayOfDOSensorCalRecord1 {
            get {
                return this.arrayOfDOSensorCalRecord1Field;
            }
            set {
                this.arrayOfDOSensorCalRecord1Field = value;
            }
        }
    }
}
