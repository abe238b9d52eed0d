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
    [System.Xml.Serialization.XmlRootAttribute(Namespace="LancePlatform", IsNullable=false)]
    public class ResultMessage {
        
        private string rackidField;

        private string slotidField;

        private string groupidField;

        private string unitstringField;

        private int unitField;

        private int precisionField;

        private SelvoNorAnyResult resultField;

        public string rackid {
            get {
                return this.rackidField;
            }
            set {
                this.rackidField = value;
            }
        }

        public string slotid {
            get {
                return this.slotidField;
            }
            set {
                this.slotidField = value;
            }
        }

        public string groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }

        public string unitstring {
            get {
                return this.unitstringField;
            }
            set {
                this.unitstringField = value;
            }
        }

        public int unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }

        public int precision {
            get {
                return this.precisionField;
            }
            set {
                this.precisionField = value;
            }
        }

        public SelvoNorAnyResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
