namespace EasyDirect.Framework.PH.Parsers.SevenExcellence {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class CustomArrayOfCONDCalPointData {

        private object[] itemField;

        private decfloat refStdField;

        private ECommonUnit stdUnitField;

        private decfloat rawValueField;

        private decfloat cellConstantField;

        private decfloat tempField;

        [System.Xml.Serialization.XmlElementAttribute("sensorCalPoint", typeof(CondCalPointData))]
        public object[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public decfloat refStd {
            get {
                return this.refStdField;
            }
            set {
                this.refStdField = value;
            }
        }

        public ECommonUnit stdUnit {
            get {
                return this.stdUnitField;
            }
            set {
                this.stdUnitField = value;
            }
        }

        public decfloat rawValue {
            get {
                return this.rawValueField;
            }
            set {
                this.rawValueField = value;
            }
        }

        public decfloat cellConstant {
            get {
                return this.cellConstantField;
            }
            set {
                this.cellConstantField = value;
            }
        }

        public decfloat temp {
            get {
                return this.tempField;
            }
            set {
                this.tempField = value;
            }
        }
    }
}
