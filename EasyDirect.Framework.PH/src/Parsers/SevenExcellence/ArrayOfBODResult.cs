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
    [System.Xml.Serialization.XmlRootAttribute("ArrayOfBODResult", Namespace="LancePlatform", IsNullable=false)]
    public class ArrayOfBODResult {
        
        private BODResult[] arrayOfBODResult1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfBODResult", IsNullable=true)]
        public BODResult[] ArrayOfBODResult1 {
            get {
                return this.arrayOfBODResult1Field;
            }
            set {
                this.arrayOfBODResult1Field = value;
            }
        }
    }
}
