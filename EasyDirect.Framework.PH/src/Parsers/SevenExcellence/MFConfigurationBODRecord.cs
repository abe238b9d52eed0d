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
    public class MFConfigurationBODRecord {
        
        private MFConfigurationRecord m_baseRecordField;

        private bool m_bSalinityCorrectionField;

        private decfloat m_seedSalinityField;

        private decfloat m_dilutionSalinityField;

        private decfloat m_undilutedSampleSalinityField;

        private short m_bSeedAddedToField;

        private decfloat m_seedDilutionFactorField;

        private bool m_bBlankCorrectionField;

        private decfloat m_bottleVolumeField;

        public MFConfigurationRecord m_baseRecord {
            get {
                return this.m_baseRecordField;
            }
            set {
                this.m_baseRecordField = value;
            }
        }

        public bool m_bSalinityCorrection {
            get {
                return this.m_bSalinityCorrectionField;
            }
            set {
                this.m_bSalinityCorrectionField = value;
            }
        }

        public decfloat m_seedSalinity {
            get {
                return this.m_seedSalinityField;
            }
            set {
                this.m_seedSalinityField = value;
            }
        }

        public decfloat m_dilutionSalinity {
            get {
                return this.m_dilutionSalinityField;
            }
            set {
                this.m_dilutionSalinityField = value;
            }
        }

        public decfloat m_undilutedSampleSalinity {
            get {
                return this.m_undilutedSampleSalinityField;
            }
            set {
                this.m_undilutedSampleSalinityField = value;
            }
        }

        public short m_bSeedAddedTo {
            get {
                return this.m_bSeedAddedToField;
            }
            set {
                this.m_bSeedAddedToField = value;
            }
        }

        public decfloat m_seedDilutionFactor {
            get {
                return this.m_seedDilutionFactorField;
            }
            set {
                this.m_seedDilutionFactorField = value;
            }
        }

        public bool m_bBlankCorrection {
            get {
                return this.m_bBlankCorrectionField;
            }
            set {
                this.m_bBlankCorrectionField = value;
            }
        }

        public decfloat m_bottleVolume {
            get {
                return this.m_bottleVolumeField;
            }
            set {
                this.m_bottleVolumeField = value;
            }
        }
    }
}
