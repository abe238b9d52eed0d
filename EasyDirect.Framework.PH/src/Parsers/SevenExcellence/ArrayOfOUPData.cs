namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    

    [ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute("ArrayOfOUPData", Namespace="LancePlatform", IsNullable=false)]
    public class ArrayOfOUPData {
        
        private OUPData[] arrayOfOUPData1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfOUPData", IsNullable=true)]
        public OUPData[] ArrayOfOUPData1 {
            get {
                return this.arrayOfOUPData1Field;
            }
            set {
                this.arrayOfOUPData1Field = value;
            }
        }
    }
}
