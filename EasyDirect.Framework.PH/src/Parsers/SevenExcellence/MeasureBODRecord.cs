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
    public class MeasureBODRecord {
        
        private short m_doUnitField;

        private short m_bodUnitField;

        private short m_doResolutionField;

        private short m_bodResolutionField;

        private bool m_stirFlagField;

        private EStirSpeed m_stirSpeedField;

        private EBODTempBarCorrection m_pressureCorrectionField;

        private EBODTempBarCorrection m_tempCorrectionField;

        public short m_doUnit {
            get {
                return this.m_doUnitField;
            }
            set {
                this.m_doUnitField = value;
            }
        }

        public short m_bodUnit {
            get {
                return this.m_bodUnitField;
            }
            set {
                this.m_bodUnitField = value;
            }
        }

        public short m_doResolution {
            get {
                return this.m_doResolutionField;
            }
            set {
                this.m_doResolutionField = value;
            }
        }

        public short m_bodResolution {
            get {
                return this.m_bodResolutionField;
            }
            set {
                this.m_bodResolutionField = value;
            }
        }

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


        public EBODTempBarCorrection m_pressureCorrection {
            get {
                return this.m_pressureCorrectionField;
            }
            set {
                this.m_pressureCorrectionField = value;
            }
        }

        public EBODTempBarCorrection m_tempCorrection {
            get {
                return this.m_tempCorrectionField;
            }
            set {
                this.m_tempCorrectionField = value;
            }
        }
    }
}
