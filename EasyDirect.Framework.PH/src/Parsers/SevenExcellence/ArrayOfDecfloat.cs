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
    [System.Xml.Serialization.XmlRootAttribute("ArrayOfDecfloat", Namespace="LancePlatform", IsNullable=false)]
    public class ArrayOfDecfloat {
        
        private decfloat[] arrayOfDecfloat1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfDecfloat", IsNullable=true)]
        public decfloat[] ArrayOfDecfloat1 {
            get {
                return this.arrayOfDecfloat1Field;
            }
            set {
                this.arrayOfDecfloat1Field = value;
            }
        }
    }
}
