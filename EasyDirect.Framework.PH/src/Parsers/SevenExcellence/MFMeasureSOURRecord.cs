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
    public class MFMeasureSOURRecord {
        
        private bool m_stirFlagField;

        private EStirSpeed m_stirSpeedField;

        private bool m_tempCorrectionFlagField;

        private bool m_interruptOutTempFlagField;

        public bool m_stirFlag {
            get {
                return this.m_stirFlagField;
            }
            set {
                this.m_stirFlagField = value;
            }
        }

        public EStirSpeed m_stirSpeed {
            get {
                return this.m_stirSpeedField;
            }
            set {
                this.m_stirSpeedField = value;
            }
        }

        public bool m_tempCorrectionFlag {
            get {
                return this.m_tempCorrectionFlagField;
            }
            set {
                this.m_tempCorrectionFlagField = value;
            }
        }

        public bool m_interruptOutTempFlag {
            get {
                return this.m_interruptOutTempFlagField;
            }
            set {
                this.m_interruptOutTempFlagField = value;
            }
        }
    }
}
